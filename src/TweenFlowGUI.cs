using UnityEngine;


public class TweenFlowGUI : BaseDemoGUI
{
    public Transform[] cubes;


    void Start()
    {
        // Same shared config as the chain demo: each tween lasts 1s in total (0.5s × 2 ping-pong
        // iterations).
        var tweenConfig = new GoTweenConfig()
            .setEaseType( GoEaseType.QuadIn )
            .materialColor( Color.magenta, "_Color" )
            .eulerAngles( new Vector3( 0, 360, 0 ) )
            .position( new Vector3( 2, 8, 0 ), true )
            .setIterations( 2, GoLoopType.PingPong );

        // Unlike a chain, a flow starts each tween at the time given to insert, so tweens may
        // overlap.
        var flow = new GoTweenFlow( new GoTweenCollectionConfig().setIterations( 2 ) );
        flow.setOnCompleteHandler( t =>
        {
            Debug.Log( "flow complete" );
        } );


        // loop through a bunch of cubes and create tweens for them
        var i = 0f;
        foreach( var cube in cubes )
        {
            // create the tween
            var tween = new GoTween( cube, .5f, tweenConfig );

            // position our tween within the flow depending on its index
            flow.insert( i, tween );

            // we want the next tween to start 1.25 seconds after the last tween
            i = i + 1f;


            // make a second tween
            var moveTween = new GoTween( cube, .5f, tweenConfig );

            // position the move tween now
            flow.insert( i, moveTween );

            // Worked timeline: cube 0 at 0s and 1s, cube 1 at 1.25s and 2.25s, cube 2 at 2.5s and
            // 3.5s. Each second tween starts as its cube's first one ends.
            i = i + .25f;

        }


        _tween = flow;
    }

}
