/*
 * Configures an animated object worth 250 points at stage 2 on level 3, with its own sound.
 */
using UnityEngine;
 
public class CBirdNet : CAnimateObject
{

    public CBirdNet()
    {}
    
    public override void Start()
    {			
        base.Start();

        pointsFromObject = 250;
        stage = 2;
        level = 3;
        sound = ESoundType.SOUND_LEVEL3_BIRD;
    }
    
     public override void Update()
    {
        base.Update();
    }
}
