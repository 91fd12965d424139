/*
 * An animated object worth 250 points on level 2 that uses the nest sound.
 */
using UnityEngine;
 
public class CNest : CAnimateObject
{
    public CNest()
    {}
    
    public override void Start()
    {			
        base.Start();

        pointsFromObject = 250;
        level = 2;
        sound = ESoundType.SOUND_LEVEL2_NEST;
    }
    
     public override void Update()
    {
        base.Update();
    }
}
