/*
 * An animated object worth 150 points, with no stage, level or sound set here.
 */
using UnityEngine;
 
public class CPopcorn : CAnimateObject
{
    public CPopcorn()
    {}
    
    public override void Start()
    {			
        base.Start();

        pointsFromObject = 150;
    }
    
     public override void Update()
    {
        base.Update();
    }
}
