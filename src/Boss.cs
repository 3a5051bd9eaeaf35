/*
 * Drives a boss enemy through a state machine run from Update: it flies right past x 30, reappears
 * at x 20 turned 180 degrees, glides to x 6, then waits, attacks and returns until its hp runs out
 * or its stay time ends. Attack, death and exit steps run as coroutines that set estado
 * themselves. Trigger and particle hits from tagged player attacks subtract damage scaled by the
 * player's nivel and refresh the boss bar in GameUI. Each death raises a hp multiplier and nivel,
 * so the next Reset brings a tougher boss.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Boss : MonoBehaviour
{
    public enum Estado
    {
        chegando, aparecendo, esperando, atacando, atacando1, atacando2, voltando, morreu, vaiEmbora, vai
    }

    public Animation anim;
    public GameObject magiaBoss;
    /// <summary>
    /// Time.time after which the waiting state may start the next attack; set when the boss first
    /// stops and after each attack.
    /// </summary>
    float atackTime;
    public Estado estado;
    /// <summary>
    /// Reset overwrites hp and hpMax, so these initial values only matter before Start.
    /// </summary>
    int hp = 100;
    int hpMax = 100;
    /// <summary>
    /// Seconds after spawn before a waiting boss leaves; Reset raises it to 80 for nivel 11 to 15
    /// and 100 above 15, and never lowers it.
    /// </summary>
    public int stayTime = 60;
    public int nivel = 1;
    public Player perso;
    public ParticleSystem almas;
    public ParticleSystem EfeitoMorte;
    public GameUI gameUi;
    /// <summary>
    /// Time.time at the last Reset, compared with stayTime in Update.
    /// </summary>
    private float tempoNasceu;
    public Collider2D col2D;
    public AudioSource _audio;
    public Renderer _renderer;
    /// <summary>
    /// Scales spawn hp; starts at 1, grows 1.4 times per death and is kept across Resets.
    /// </summary>
    private float multiplicador = 1F;

    void Start()
    {
        // Higher layers let the death, exit and attack clips override the flying loops while they
        // play; the first attack clip also runs at two thirds of its speed.
        anim["morrendo"].layer = 2;
        anim["vaiembora"].layer = 2;
        anim["ataque_boss_1"].layer = 3;
        anim["ataque_boss_1"].speed /= 1.5f;
        anim["ataque_boss_4"].layer = 3;
        Reset();
    }

    public void Reset()
    {
        if (nivel > 10 && nivel <= 15)
        {
            stayTime = 80;
        }
        else if (nivel > 15)
        {
            stayTime = 100;
        }
        // Spawn point left of the view with no rotation, so the chegando state moves it toward
        // positive x.
        this.transform.position = new Vector3(-17, 0, 8);
        this.transform.rotation = Quaternion.Euler(Vector3.zero);
        estado = Estado.chegando;
        // Example: the first boss has ceil(40 * 1) = 40 hp, the second ceil(40 * 1.4) = 56, the
        // third ceil(40 * 1.96) = 79.
        hp = Mathf.CeilToInt(40 * multiplicador);
        hpMax = hp;
        // The collider stays off until the boss reaches its waiting spot, so it can't be hit while
        // flying in.
        col2D.enabled = false;
        tempoNasceu = Time.time;
        almas.Play();
        _audio.Play();
        gameUi.bossHpLabel.text = "Boss Level " + this.nivel;
        gameUi.BossHpBarChange(hp, hpMax);
    }

    /// <summary>
    /// Melee attack; setting atacando at once keeps Update from starting it again. The player is
    /// hit only if its y is below 2.2 when the attack starts, so being higher avoids it.
    /// </summary>
    IEnumerator Ataque1()
    {
        estado = Estado.atacando;
        anim.Stop();
        anim.CrossFade("ataque_boss_1");
        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioBossAtk2);

        if (this.perso.transform.position.y < 2.2f)
        {
            perso.Hit(this.transform.position);
        }
        yield return new WaitForSeconds(0.5f);
        // If Morre ran during the wait, leaving here keeps morreu from being overwritten;
        // otherwise the boss returns with a 6 second pause before the next attack.
        if (estado == Estado.morreu) yield break;
        estado = Estado.voltando;
        atackTime = Time.time + 6f;
    }

    /// <summary>
    /// Ranged attack; after half a second it spawns magiaBoss at (6, 2, 0) and goes straight back
    /// to esperando with a 4 second pause, unless the boss died meanwhile.
    /// </summary>
    IEnumerator Ataque2()
    {
        estado = Estado.atacando;
        anim.Stop();
        anim.CrossFade("ataque_boss_4");
        yield return new WaitForSeconds(0.5f);
        if (estado == Estado.morreu) yield break;
        Instantiate(magiaBoss, new Vector3(6f, 2f, 0f), Quaternion.identity);
        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioFantasminha);
        estado = Estado.esperando;
        atackTime = Time.time + 4f;
    }

    /// <summary>
    /// Sets morreu before its first wait so Update starts it once; after 0.8 seconds it drops and
    /// awards 5 to 9 coins (Range excludes 10), raises nivel and deactivates the boss.
    /// </summary>
    IEnumerator Morre()
    {
        
        _audio.Stop();
        estado = Estado.morreu;
        almas.Stop();
        this.EfeitoMorte.Play();
        multiplicador *= 1.4f;
        Gameplay.Instancia.BossSaiu();
        anim.Stop();
        anim.CrossFade("morrendo");
        Gameplay.Instancia.bossKilled++;
        StartCoroutine(CameraLenta());
        yield return new WaitForSeconds(0.8f);
        int randMoedas = UnityEngine.Random.Range(5, 10);
        Recursos.Instancia.EfeitoMoedas(randMoedas, transform.position);
        Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMorteBoss);
        GameCore.Instancia.AddMoedas(randMoedas, false);
        nivel++;
        this.gameObject.SetActive(false);
        Gameplay.Instancia.updateCoins();

    }

    /// <summary>
    /// Exit when stayTime runs out: vai makes Update idle while the vaiembora clip plays with the
    /// collider off, then vaiEmbora lets Update fly the boss away.
    /// </summary>
    public IEnumerator VaiEmbora()
    {
        Debug.Log("------- chegou estado vai");
        estado = Estado.vai;
        Gameplay.Instancia.BossSaiu();
        anim.Stop();
        anim.Play("vaiembora");
        col2D.enabled = false;
        // Waits 0.875 seconds for the exit animation before flying off.
        yield return new WaitForSeconds(0.875f);
        estado = Estado.vaiEmbora;
        Debug.Log("------- chegou estado vaiembora");
    }
    // Update is called once per frame
    void Update()
    {
        // Leaving is only checked while waiting, so an attack in progress finishes first;
        // VaiEmbora sets vai at once, which stops repeat starts.
        if (tempoNasceu + stayTime < Time.time && estado != Estado.morreu && estado != Estado.vai && estado == Estado.esperando)
        {
            StartCoroutine(VaiEmbora());
        }
        // Death is checked before movement each frame; hp may be below zero after a large hit.
        if (hp <= 0 && estado != Estado.morreu)
        {
            StartCoroutine(Morre());
        }
        else
        {
            if (estado == Estado.vaiEmbora)
            {
                // Local right is world left after the 180 degree turn, so the boss moves toward
                // negative x until it passes -15 and is disabled.
                if (transform.position.x > -15)
                {
                    transform.Translate(Vector3.right * Time.deltaTime * 15);
                    anim.CrossFade("voou3");
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
            else if (estado == Estado.vai)
            {
            }
            else if (estado == Estado.chegando)
            {
                // Past x 30 it jumps to x 20 and turns 180 degrees on y, so local right now points
                // toward negative x for the approach.
                anim.CrossFade("voou3");
                transform.Translate(Vector3.right * Time.deltaTime * 15);
                if (transform.position.x > 30)
                {
                    estado = Estado.aparecendo;
                    transform.position = new Vector3(20, 0, 0);
                    transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
                }
            }
            else if (estado == Estado.aparecendo)
            {
                anim.CrossFade("voou1");
                transform.Translate(Vector3.right * Time.deltaTime * 5);
                // At x 6 it stops, schedules the first attack 3 seconds later and turns on the
                // collider.
                if (transform.position.x <= 6)
                {
                    estado = Estado.esperando;
                    anim.Stop();
                    atackTime = Time.time + 3;
                    col2D.enabled = true;
                }
            }
            else if (estado == Estado.esperando)
            {
                anim.CrossFade("voou2");
                if (Time.time > atackTime)
                {
                    // Range(0, 2) returns 0 or 1, giving each attack an even chance.
                    int rand = UnityEngine.Random.Range(0, 2);
                    if (rand == 0)
                    {
                        estado = Estado.atacando1;
                    }
                    else if (rand == 1)
                    {
                        estado = Estado.atacando2;
                    }
                }
            }
            else if (estado == Estado.atacando1)
            {
                // Closes in to x 0 before the melee, moving toward negative x while x is above 0.
                if (transform.position.x > 0)
                {
                    transform.Translate(Vector3.right * Time.deltaTime * 5);
                    anim.CrossFade("voou3");
                }
                else
                {
                    StartCoroutine(Ataque1());
                }
            }
            else if (estado == Estado.atacando2)
            {
                // Ataque2 sets atacando at once, so only one coroutine starts from this state.
                StartCoroutine(Ataque2());
            }
            else if (estado == Estado.voltando)
            {
                // Local left points toward positive x after the turn, carrying the boss back until
                // x passes 6.
                transform.Translate(Vector3.left * Time.deltaTime * 5);
                anim.CrossFade("voou2");
                if (transform.position.x > 6)
                {
                    estado = Estado.esperando;
                    anim.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Flashes the boss black and fades it back to white as t grows by 6 per second, about a sixth
    /// of a second; a new hit restarts from black.
    /// </summary>
    IEnumerator HitEffect()
    {
        _renderer.material.SetColor("_Color", Color.black);
        float t = 0;
        while (_renderer.material.color.r < 1)
        {
            Color cLerp = new Color(t, t, t);
            t += Time.deltaTime * 6;
            _renderer.material.SetColor("_Color", cLerp);
            yield return null;
        }
    }

    /// <summary>
    /// Halves the time scale for 0.3 scaled seconds, about 0.6 real seconds, then sets it to 1
    /// rather than to its earlier value.
    /// </summary>
    IEnumerator CameraLenta()
    {
        Time.timeScale = Time.timeScale * 0.5f;
        yield return new WaitForSeconds(0.3f);
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Each tag picks a base damage plus the player's nivel minus 1, plays that weapon's hit effect
    /// and refreshes the boss bar. Example: AtkEspada at player nivel 3 deals 6 + 2 = 8.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "SkillGuilhotinaG")
        {
            // Range(0, 101) returns 0 to 100, so values 0 to 4, 5 chances in 101, remove all
            // remaining hp at once.
            int rand = UnityEngine.Random.Range(0, 101);
            if (rand < 5)
            {
                this.hp -= hp;
                Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
                Recursos.Instancia.hitEspada.Emit(1);
            }
            else
            {
                this.hp -= 10 + (perso.nivel - 1);
                Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
                Recursos.Instancia.hitEspada.Emit(1);
            }

            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkEspada")
        {
            this.hp -= 6 + (perso.nivel - 1);
            // The effect uses the boss's x and z with the attack's y, so it appears at the height
            // of the strike.
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkEspada2")
        {
            this.hp -= 8 + (perso.nivel - 1);
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillEspada")
        {
            this.hp -= 15 + (perso.nivel - 1);
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);

        }
        else if (other.tag == "AtkArco")
        {
            this.hp -= 1 + (perso.nivel - 1);
            Recursos.Instancia.hitArco.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitArco.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArcoHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkCajado" || other.tag == "buracoNegro")
        {
            this.hp -= 2 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkCajado2")
        {
            this.hp -= 4 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillCajado")
        {
            this.hp -= 10 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkPistola")
        {
            // Cannon hits play a particle burst but no hit sound.
            this.hp -= 4 + (perso.nivel - 1);
            Recursos.Instancia.hitCanhao.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCanhao.Emit(10);
            StartCoroutine(HitEffect());
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillCanhao")
        {
            this.hp -= 20 + (perso.nivel - 1);
            Recursos.Instancia.hitCanhao.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCanhao.Emit(15);
            StartCoroutine(HitEffect());
            gameUi.BossHpBarChange(hp, hpMax);
        }
        // A plain if rather than else if; since a tag has one value, at most one damage branch
        // still runs per call.
        if (other.tag == "SkillThunder")
        {
            this.hp -= 20 + (perso.nivel - 1);
            Recursos.Instancia.hitThunderChao.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitThunderChao.Play();
            StartCoroutine(HitEffect());
            gameUi.BossHpBarChange(hp, hpMax);
        }
    }


    /// <summary>
    /// Same damage table for particle hits, keyed on the emitting object's tag; it has no
    /// SkillGuilhotinaG, buracoNegro or SkillThunder cases, and SkillCajado deals 15 here against
    /// 10 from a trigger.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        if (other.tag == "AtkEspada")
        {
            this.hp -= 6 + (perso.nivel - 1);
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkEspada2")
        {
            this.hp -= 8 + (perso.nivel - 1);
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillEspada")
        {
            this.hp -= 15 + (perso.nivel - 1);
            Recursos.Instancia.hitEspada.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitEspada.Emit(1);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioEspadaHit);
            gameUi.BossHpBarChange(hp, hpMax);

        }
        else if (other.tag == "AtkArco")
        {
            this.hp -= 1 + (perso.nivel - 1);
            Recursos.Instancia.hitArco.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitArco.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioArcoHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkCajado")
        {
            this.hp -= 2 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkCajado2")
        {
            this.hp -= 4 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillCajado")
        {
            this.hp -= 15 + (perso.nivel - 1);
            Recursos.Instancia.hitCajado.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCajado.Play(true);
            StartCoroutine(HitEffect());
            Recursos.Instancia.audioSource.PlayOneShot(Recursos.Instancia.audioMagiaHit);
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "AtkPistola")
        {
            this.hp -= 4 + (perso.nivel - 1);
            Recursos.Instancia.hitCanhao.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCanhao.Emit(10);
            StartCoroutine(HitEffect());
            gameUi.BossHpBarChange(hp, hpMax);
        }
        else if (other.tag == "SkillCanhao")
        {
            this.hp -= 20 + (perso.nivel - 1);
            Recursos.Instancia.hitCanhao.transform.position = new Vector3(this.transform.position.x, other.transform.position.y, this.transform.position.z);
            Recursos.Instancia.hitCanhao.Emit(15);
            StartCoroutine(HitEffect());
            gameUi.BossHpBarChange(hp, hpMax);
        }
    }
}
