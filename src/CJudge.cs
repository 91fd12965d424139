/*
 * A stage 0 target with the judge sound that idles on material 1 and its judge meshes. When a
 * stage 0 ball enters, it switches to material 0 and the hit meshes, shifts right and resets the
 * ball.
 */
using UnityEngine;
 
public class CJudge : CAnimateObject
{
    public Mesh[] meshJudgeObject = null;
    public Mesh[] meshAnimateObject = null;
    public Material[] judgeMaterials = null;
		
    public CJudge()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        renderer.material = judgeMaterials[1];
        SetMeshTable(meshJudgeObject,false);
        StartAnimation(true, false, 25);
  
        // pointsFromObject is not set here, so hits award whatever value it already holds.
        stage = 0;
         sound = ESoundType.SOUND_JUDGE;
    }
    
     public override void Update()
    {
        base.Update();
    }
    
    public void OnTriggerEnter(Collider hit)
    {    
        if (isActive)
        {
            CBall ball = (CBall)FindObjectOfType(typeof(CBall));   
            if (ball.ballStage == stage)
            {
        		    isActive = false;
                renderer.material = judgeMaterials[0];
               	CSoundsList.Instance().PlayEvent(sound);
                SetMeshTable(meshAnimateObject,false);      
                StartAnimation(false,false,5);
                // Moves 0.15 units along local x once, at the moment of the hit.
                transform.localPosition += new Vector3(0.15f,0,0);
                ball.SetStartPosition(pointsFromObject);   
                ball.isShooting = false;
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }   
           
        }          
    }   
}
