/*
 * A stage 2 target worth 200 points that uses the score-table sound. A matching ball trigger
 * deactivates it, starts its animation, plays the sound, resets the ball and scores.
 */
using UnityEngine;
 
public class CSpeakers : CAnimateObject
{
    public CSpeakers()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        pointsFromObject = 200;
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
            
            // Needs the ball at stage 2, while CBall.Start leaves it at 1.
            if (ball.ballStage == stage)
            {
                isActive = false;
                StartAnimation(true,false,5);
                CSoundsList.Instance().PlayEvent(sound);
                ball.SetStartPosition(pointsFromObject); 
                ball.isShooting = false;
                gamePanel.AddPoints(pointsFromObject,startPosition);
            }   
        
        }          
    }   
}
