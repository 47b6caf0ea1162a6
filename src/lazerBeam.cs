/*
 * Fires a continuous beam every frame along this object's right direction. A 2D raycast from its
 * position finds the first collider, the line renderer is drawn from the fire point to the hit,
 * and the particle effect is moved to the hit point. A Player hit calls TakeDamage with
 * LazerDamage on every frame the beam touches her and plays a burn sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class lazerBeam : MonoBehaviour
{
    public Transform lazerFirePoint;
    public LineRenderer m_lineRenderer;
    public ParticleSystem LazerEffectPS;
    private float defDistanceRay = 100f;
    public int LazerDamage = 5;
    
    bool isFiring = true;
    public float knockbackThrust = 25f;


    Transform m_transform;

    void Awake()
    {
        m_transform = GetComponent<Transform>();
        LazerEffectPS.Pause();
        
    }

    // Update is called once per frame
    void Update()
    {
        ShootLazer();
    }

    void ShootLazer()
    {
        // A RaycastHit2D converts to true only when something was hit. With no distance given, the
        // ray is unlimited.
        if (Physics2D.Raycast(m_transform.position, transform.right))
        {
            RaycastHit2D _hit = Physics2D.Raycast(m_transform.position, transform.right);
            Draw2DRay(lazerFirePoint.position, _hit.point);
            LazerEffectPS.Play();
            LazerEffectPS.transform.position = _hit.point;
            if (_hit.collider.gameObject.tag == "Player")
            {
                _hit.collider.gameObject.GetComponent<IrisBase>().TakeDamage(LazerDamage);
                LazerEffectPS.Play();
                FindObjectOfType<AudioManager>().Play("Iris_burn");
            }
        }
        else
        {
            // With no hit, the beam ends 100 units ahead of the fire point.
            Draw2DRay(lazerFirePoint.position, lazerFirePoint.position + lazerFirePoint.transform.right * defDistanceRay);
            LazerEffectPS.Play();
        }
    }

    void Draw2DRay(Vector2 startPos, Vector2 endPos)
    {
        // Each end gets a fresh random width between 0.1 and 0.5 every frame, which makes the beam
        // flicker.
        float t1 = Random.Range(0.1f, 0.5f);
        float t2 = Random.Range(0.1f,0.5f);
        m_lineRenderer.SetWidth(t1,t2);
        m_lineRenderer.SetPosition(0, startPos);
        m_lineRenderer.SetPosition(1, endPos);
    }

    IEnumerator waitToShootLazer()
    {
        isFiring = false;
        yield return new WaitForSeconds(3.0f);
        isFiring = true;
    }
}
