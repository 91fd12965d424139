/*
 * A stage 2 target worth 150 points with no mesh swap. A matching ball trigger deactivates it,
 * restarts its animation, resets the ball and adds the points.
 */
using UnityEngine;
 
public class CLights : CAnimateObject
{
  	
    public CLights()
    {}
    
    public override void Start()
    {			
        base.Start();

        pointsFromObject = 150;
        stage = 2;
        sound = ESoundType.SOUND_SCORE_TABLE;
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
						
            // Nothing happens unless the ball's stage is 2; CBall.Start sets it to 1.
            if (ball.ballStage == stage)
            {
                isActive = false;
                StartAnimation(true,false,5);
                ball.SetStartPosition(pointsFromObject); 
                ball.isShooting = false;
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }   
        }          
    }   
}
