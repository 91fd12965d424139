/*
 * A stage 0 target worth 5 points that idles with material 1 and its goalkeeper meshes. A trigger
 * from a ball whose stage is 0 switches it to material 0 and the hit meshes, resets the ball and
 * credits the 5 points.
 */
using UnityEngine;
 
public class CGoalkeeper : CAnimateObject
{
  	public Mesh[] meshGoalkeeperObject = null;
    public Mesh[] meshAnimateObject = null;
    public Material[] goalkeeperMaterials = null;
		
    public CGoalkeeper()
    {}
    
    public override void Start()
    {			
        base.Start();

        renderer.material = goalkeeperMaterials[1];
        SetMeshTable(meshGoalkeeperObject,false);
        StartAnimation(true, false, 10);
        
        pointsFromObject = 5;
        stage = 0;
        sound = ESoundType.SOUND_GOALKEEPER;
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
            
            // CBall.Start sets ballStage to 1, so a hit here counts only once the ball's stage is
            // 0.
            if (ball.ballStage == stage)
            {
               isActive = false;
               renderer.material = goalkeeperMaterials[0];
               CSoundsList.Instance().PlayEvent(sound);
               // Passes true, unlike the idle mesh table set in Start.
               SetMeshTable(meshAnimateObject,true);   
               actualFrame= 0;
               frameTime = 0;
              StartAnimation(false,false,5);
                ball.SetStartPosition(pointsFromObject); 
                ball.isShooting = false;   
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }   
           
        }          
    }   
}
