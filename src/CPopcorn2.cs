/*
 * An animated object worth 100 points on level 3, with no trigger handling of its own.
 */
using UnityEngine;
 
public class CPopcorn2 : CAnimateObject
{
    public CPopcorn2()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        pointsFromObject = 100;
        level = 3;
    }
    
     public override void Update()
    {
        base.Update();
    }
}
