/*
 * A stage 2 target worth 250 points. Once a matching ball hits it, it swaps to its flying meshes,
 * nudges right and then climbs each frame until it is 15 units above its start height.
 */
using UnityEngine;
 
public class CBird : CAnimateObject
{
  	public Mesh[] meshBirdObject = null;
    public Mesh[] meshAnimateObject = null;
    private bool startFly;
    public CBird()
    {}
    
    public override void Start()
    {			
        base.Start();      
        
        SetMeshTable(meshBirdObject,false);
        StartAnimation(true, false, 9);
        
        pointsFromObject = 250;
        stage = 2;
        sound = ESoundType.SOUND_LEVEL1_BIRD;
    }
    
     public override void Update()
    {
        base.Update();

        if (startFly)
        {
            if (transform.localPosition.y<startPosition.y+15)
            {
                // Moves a fixed step per frame, not per second. At 0.013 a frame it takes about
                // 1154 frames to climb 15 units.
                transform.localPosition += new Vector3(0.011f,0.013f,0);
            }
        }
    }
    
    public void OnTriggerEnter(Collider hit)
    {    
        if (isActive)
        {
            CBall ball = (CBall)FindObjectOfType(typeof(CBall));  
            // Any collider entering counts; only the ball's stage is checked.
            if (ball.ballStage == stage)
            {
              isActive = false;
          
              SetMeshTable(meshAnimateObject,false);
              StartAnimation(false,false,5);
                transform.localPosition += new Vector3(0.15f,0,0);
                startFly = true;
                ball.SetStartPosition(pointsFromObject); 
                ball.isShooting = false;
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }   
            
        }          
    }   
}
