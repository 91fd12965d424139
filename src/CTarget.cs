/*
 * An animated object worth 200 points that uses the target sound.
 */
using UnityEngine;
 
public class CTarget : CAnimateObject
{
		
    public CTarget()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        pointsFromObject = 200;
        sound = ESoundType.SOUND_TARGET;
    }
    
     public override void Update()
    {
        base.Update();
    }
}
