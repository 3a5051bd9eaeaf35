/*
 * Moves a projectile right at 15 + vel units per second and destroys it past x = 15, or past x =
 * 30 when isCannon is set.
 */
using UnityEngine;

public class FlechaArqueiro : MonoBehaviour {

    public int vel;
    public bool isCannon;

	void Start () 
    {
    }
	
	void Update () 
    {
        if(!isCannon)
        {
            if (transform.position.x > 15)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (transform.position.x > 30)
            {
                Destroy(gameObject);
            }
        }

        transform.Translate(Vector3.right * Time.deltaTime * (15 + vel));
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only projectiles with vel 0 stop on enemies. Faster ones pass through.
        if (other.tag == "Inimigo" && vel == 0)
        {
            Destroy(gameObject);
        }
    }

}
