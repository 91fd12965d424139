/*
 * Idles on material 1 with static meshes. On the first trigger from a ball at its stage 1, it
 * swaps to material 0, plays its sound and the hit meshes from frame zero, resets the ball and
 * adds 100 points.
 */
using UnityEngine;
 
public class CMonter : CAnimateObject
{
  	public Mesh[] meshStaticObject = null;
    public Mesh[] meshAnimateObject = null;
    public Material[] tictacMaterials = null;

    public CMonter()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        renderer.material = tictacMaterials[1];
        SetMeshTable(meshStaticObject,false);
        StartAnimation(true, false, 20);
        
        pointsFromObject = 100;
        stage = 1;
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
               // Set false before the rest so later trigger entries are ignored.
               isActive = false;
               renderer.material = tictacMaterials[0];
               CSoundsList.Instance().PlayEvent(sound);
               SetMeshTable(meshAnimateObject,false);    
               actualFrame= 0;
               frameTime = 0;
              StartAnimation(false,false,5);
                // The points go to SetStartPosition, which shows the matching targetInfo mesh, and
                // then to the panel.
                ball.SetStartPosition(pointsFromObject); 
                ball.isShooting = false;   
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }              
        }          
    }   
}
