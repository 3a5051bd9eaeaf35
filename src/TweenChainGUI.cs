using UnityEngine;


public class TweenChainGUI : BaseDemoGUI
{
    public Transform[] cubes;


    void Start()
    {
        // One config is shared by every cube's tween. Each plays 0.5s per iteration, twice,
        // ping-ponging, so it returns to where it started after 1s.
        var tweenConfig = new GoTweenConfig()
            .setEaseType( GoEaseType.QuadIn )
            .materialColor( Color.magenta, "_Color" )
            .eulerAngles( new Vector3( 0, 360, 0 ) )
            .position( new Vector3( 2, 8, 0 ), true )
            .setIterations( 2, GoLoopType.PingPong );

        // The chain runs the tweens one after another, then repeats the whole run. With 3 cubes
        // that is 3s per pass and 6s in all.
        var chain = new GoTweenChain( new GoTweenCollectionConfig().setIterations( 2 ) );
        chain.setOnCompleteHandler( t =>
        {
            Debug.Log( "chain complete" );
        } );


        // loop through a bunch of cubes and create tweens for them
        foreach( var cube in cubes )
        {
            // create the tween
            var tween = new GoTween( cube, .5f, tweenConfig );

            //  append the tween to the chain
            chain.append( tween );
        }


        // _tween is inherited from BaseDemoGUI.
        _tween = chain;
    }

}
