/*
 * An animated object worth 150 points on level 2, with no trigger handling of its own.
 */
using UnityEngine;

public class CFireworks : CAnimateObject
{
    public CFireworks()
    {}
    
    public override void Start()
    {			
        base.Start();
        
        pointsFromObject = 150;
        level = 2;
    }
    
    public override void Update()
    {
        base.Update();
    }
}
