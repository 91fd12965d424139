/*
 * An animated object worth 250 points at stage 0 that uses the left-flag sound.
 */
using UnityEngine;
 
public class CFlag : CAnimateObject
{
    public CFlag()
    { }
    public override void Start()
    {
        base.Start();
        pointsFromObject = 250;
        stage = 0;
        sound = ESoundType.SOUND_FLAG_LEFT;
    }

    public override void Update()
    {
        base.Update();
    } 
}
