/*
 * Makes a coloured platform solid only for a player whose sword colour matches it. On a mismatch
 * it plays a rock particle effect and tells the physics engine to ignore collisions between the
 * platform and the player's box and circle colliders, so the player drops through. After one
 * second the coroutine restores those collisions and the platform's layer.
 */
using System.Collections;
using UnityEngine;

public class PlatformDetectPlayer : MonoBehaviour
{
    public string platformColour;
    private int collisionLayer = 1;
    private string currentSwordColour;
    private bool playerLeavingPlatform;
    public ParticleSystem RocksPS;

    public void OnCollisionEnter2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            this.currentSwordColour = c.gameObject.GetComponent<IrisSwordComponent>().swordColour;
            if (this.platformColour != this.currentSwordColour)
            {
                FallThrough(c);
            }
        }
    }

    /// <summary>
    /// Checking again while contact lasts means a player who switches sword while standing on the
    /// platform also falls through.
    /// </summary>
    public void OnCollisionStay2D(Collision2D c)
    {
        if (c.gameObject.tag == "Player")
        {
            this.currentSwordColour = c.gameObject.GetComponent<IrisSwordComponent>().swordColour;

            if (this.platformColour != this.currentSwordColour)
            {
                FallThrough(c);
            }
        }
    }

    private IEnumerator WaitToEnableCollision(BoxCollider2D bc, CircleCollider2D cc)
    {
        yield return new WaitForSeconds(1);
        Physics2D.IgnoreCollision(bc, GetComponent<BoxCollider2D>(), false);
        Physics2D.IgnoreCollision(cc, GetComponent<BoxCollider2D>(), false);
        this.gameObject.layer = 9;

    }

    void rocksPlay()
    {
        RocksPS.Play();
    }

    private void FallThrough(Collision2D c)
    {
        rocksPlay();
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), c.gameObject.GetComponent<BoxCollider2D>(), true);
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), c.gameObject.GetComponent<CircleCollider2D>(), true);
        this.gameObject.layer = 0;
        StartCoroutine(WaitToEnableCollision(c.gameObject.GetComponent<BoxCollider2D>(), c.gameObject.GetComponent<CircleCollider2D>()));
    }
}
