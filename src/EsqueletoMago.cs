/*
 * Drives a skeleton mage enemy: once it moves left of x = 9 it turns on its 2D trigger, then on a
 * later frame casts one spell, spawning magiaBoss at (7, 1, 0) after a quarter second. Touching
 * the player triggers a single melee swing. Weapon triggers and particle hits kill it through
 * Morrer, while arrows need two hits. A black-hole tag starts Sugado instead, which Update
 * animates by moving the body toward buracoPos while shrinking it. Both death paths set morreu,
 * which blocks further attacks and hits, and both award random coins and refresh the coin display.
 */
using UnityEngine;
using System.Collections;

public class EsqueletoMago : MonoBehaviour {
    
    public Animation anim;
    public Rigidbody2D _rigidbody;
    /// <summary>
    /// Two arrow hits kill, while every other lethal tag kills in one hit regardless of hp.
    /// </summary>
    private int hp = 2;

    private float cd;
    private bool atacando;
    private bool atacou;
    private bool morreu;
    private bool sendoSugado;
    /// <summary>
    /// Progress of the suck-in lerp, advanced at twice deltaTime, so the move and shrink finish
    /// after 0.5 s, matching the wait in Sugado before the object is destroyed.
    /// </summary>
    private float t;

    public GameObject magiaBoss;
    public ParticleSystem slash;

    public ParticleSystem hitEspada;
    public ParticleSystem hitArco;
    public ParticleSystem hitEnergia;
    public ParticleSystem fumaca;

    public Collider2D col2D;
    public Collider col;

    private Vector3 oldPos;
    private Vector3 buracoPos = new Vector3(4, 3, 0);

    private bool castedSpell;

    // Use this for initialization
    void Start () 
    {
        // Layer 1 lets the attack animation override the base-layer idle animation that Update
        // keeps requesting.
        anim["ataqueMagoB"].layer = 1;
        // The trigger stays off until the enemy reaches x < 9, so it can neither be hit nor touch
        // the player before then.
        col2D.enabled = false;

        // A skeleton spawned while a boss is active is deactivated at once.
        if (Gameplay.Instancia.bossAtivo)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () 
    {
        // Only one branch runs per frame, so the frame that enables the collider cannot also cast
        // and the spell starts one frame later. After that, sendoSugado takes priority over every
        // other branch.
        if(transform.position.x < 9 && !col2D.enabled && !morreu)
        {
            col2D.enabled = true;
        }
        else if (sendoSugado)
        {
            t += Time.deltaTime * 2;
            transform.position = Vector3.Lerp(oldPos, buracoPos, t);
            transform.localScale = Vector3.Lerp(Vector3.one, Vector3.zero, t);
        }
        else if (transform.position.x < 9 && !castedSpell && !morreu)
        {
            // The flag is set before the coroutine starts so the mage casts only once in its life.
            castedSpell = true;
            StartCoroutine (Ataque());
        }
        else if(!atacando && !morreu)
        {
            anim.Play("parado");
        }
        else if(cd < Time.time)
        {
            // Reached only while attacking or dead. It clears the melee flag once the swing length
            // stored in cd has passed.
            atacando = false;
        }
	}

    IEnumerator Ataque()
    {
        atacando = true;
        anim.Stop();
        anim.Play("ataqueMagoB");
        yield return new WaitForSeconds(0.25f);
        // A death during the cast delay cancels the spell.
        if (morreu) yield break;
        GameObject go = Instantiate(magiaBoss, new Vector3(7, 1, 0), Quaternion.identity) as GameObject;
        go.SetActive(true);
        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioBossAtk2);
        atacando = false;
    }

    IEnumerator Morrer()
    {
        // Destruction is scheduled one second ahead so the death animation and sound can play. The
        // colliders go off immediately so no further hits land.
        Destroy(gameObject, 1);
        col2D.enabled = false;
        col.enabled = false;
        anim.Stop();

        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEsqueleto);
        anim.Play("morrendo");

        // The integer overload excludes the upper bound, giving 2 to 4 coins.
        int randMoedas = Random.Range(2, 5);
        Recursos.Instancia.EfeitoMoedas(randMoedas, transform.position);
        GameCore.Instancia.AddMoedas(randMoedas, false);

        // Setting atacou as well keeps a later player touch from starting the melee swing.
        morreu = true;
        atacou = true;

        Gameplay.Instancia.updateCoins();

        yield return null;
    }

    IEnumerator Sugado()
    {
        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorcego);

        // Gives 1 to 4 coins, since the upper bound is excluded.
        int randMoedas = Random.Range(1, 5);
        oldPos = transform.position;
        // Detaching keeps a moving parent from dragging the body while Update lerps it from
        // oldPos.
        transform.parent = null;
        atacou = true;
        morreu = true;
        sendoSugado = true;
        anim.Stop();

        yield return new WaitForSeconds(0.5f);

        // Coins appear where the body ends up after the 0.5 s pull.
        Recursos.Instancia.EfeitoMoedas(randMoedas, transform.position);
        GameCore.Instancia.AddMoedas(randMoedas, false);        

        Gameplay.Instancia.updateCoins();

        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player" && !atacou)
        {
            // cd marks when the swing animation ends, and Update uses it to clear atacando.
            cd = Time.time + anim["ataqueCavaleiro1"].length;
            anim.Stop();
            other.SendMessage("Hit", transform.position);
            slash.Emit(1);
            atacou = true;
            anim.Play("ataqueCavaleiro1");
            atacando = true;
        }

        // Runs after the player check, so a single contact can both swing and take a hit.
        if (!morreu)
        {
            if (other.tag == "AtkEspada" || other.tag == "AtkEspada2" || other.tag == "SkillEspada" || other.tag == "SkillGuilhotinaG")
            {
                StartCoroutine(Morrer());
                Recursos.Instancia.hitEspada.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                Recursos.Instancia.hitEspada.Emit(1);
                Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            }
            else if (other.tag == "buracoNegro")
            {
                StartCoroutine(Sugado());
            }
            else if (other.tag == "AtkCajado" || other.tag == "AtkCajado2" || other.tag == "SkillCajado")
            {
                StartCoroutine(Morrer());
                Recursos.Instancia.hitCajado.transform.position = new Vector3(transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitCajado.Play(true);
                Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            }
            else if (other.tag == "AtkArco")
            {
                // Trigger arrow hits cause no knockback, unlike the particle arrows handled below.
                hp--;
                Recursos.Instancia.hitArco.transform.position = new Vector3(transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitArco.Play(true);
                Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArcoHit);
                if (hp <= 0)
                {
                    StartCoroutine(Morrer());
                }
            }
            else if (other.tag == "SkillCanhao" || other.tag == "AtkPistola")
            {
                StartCoroutine(Morrer());
                Recursos.Instancia.hitCanhao.transform.position = new Vector3(transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitCanhao.Emit(10);
            }

            // Checked outside the chain above. Thunder is handled only here and not in particle
            // collisions.
            if (other.tag == "SkillThunder")
            {
                StartCoroutine(Morrer());
                Recursos.Instancia.hitThunderChao.transform.position = new Vector3(transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitThunderChao.Play();
            }
        }
    }

    /// <summary>
    /// Handles the same weapon tags for particle hits, except SkillGuilhotinaG, buracoNegro and
    /// SkillThunder.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        if(!morreu)
        {
            if (other.tag == "AtkEspada" || other.tag == "AtkEspada2" || other.tag == "SkillEspada") {
                StartCoroutine (Morrer ());
                Recursos.Instancia.hitEspada.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitEspada.Emit (1);
                Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioEspadaHit);
            }

            if (other.tag == "AtkCajado" || other.tag == "AtkCajado2" || other.tag == "SkillCajado") {
                StartCoroutine (Morrer ());
                Recursos.Instancia.hitCajado.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitCajado.Play (true);
                Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioMagiaHit);
            }

            if (other.tag == "AtkArco")
            {
                hp--;
                Recursos.Instancia.hitArco.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitArco.Play (true);
                Recursos.Instancia.audioSource.PlayOneShot (Recursos.Instancia.audioArcoHit);
                if (hp <= 0) {
                    StartCoroutine (Morrer ());
                } else {
                    // An arrow hit that leaves the enemy alive pushes the body right with an
                    // impulse of 5.
                    _rigidbody.AddForce (Vector2.right * 5, ForceMode2D.Impulse);
                }
            }

            if (other.tag == "SkillCanhao" || other.tag == "AtkPistola") {
                StartCoroutine (Morrer ());
                Recursos.Instancia.hitCanhao.transform.position = new Vector3 (transform.position.x, other.transform.position.y, transform.position.z);
                Recursos.Instancia.hitCanhao.Emit (10);
            }
        }
    }

}
