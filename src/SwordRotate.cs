/*
 * Turns a ring-of-swords GUI. Every frame it spins by rotateAmount degrees about Z. The two
 * coroutines turn it right or left at 60 degrees per second for maxTimer seconds, then snap it to
 * the nearest 30-degree step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordRotate : MonoBehaviour
{
    public GameObject ringOfSwords;
    public float maxTimer = 0.5f;
    public float nextAngle;
    public int rotateAmount;
    // Start is called before the first frame update
    void Start()
    {
        ringOfSwords.transform.rotation = Quaternion.Euler(0, 0, 0);   
    }

    // Update is called once per frame
    void Update()
    {
        // rotateAmount is degrees per frame, and zero leaves only the coroutine turns.
        ringOfSwords.transform.Rotate(new Vector3(0, 0, rotateAmount));
    }

    public IEnumerator RotateObjectRight()
    {
        float timer = 0f;
        while (timer <= maxTimer)
        {
            ringOfSwords.transform.Rotate(new Vector3(0, 0, 60) * Time.deltaTime);
            timer += Time.deltaTime;
            yield return null;
        }
        // Snapping example: a Z angle of 44 gives 44/30 ≈ 1.47, which rounds to 1, so the ring
        // settles at 30 degrees. The default 0.5 s turn covers about 30 degrees.
        float rotations = ringOfSwords.transform.localRotation.eulerAngles.z / 30;
        rotations = Mathf.Round(rotations);
        rotations *= 30;
        ringOfSwords.transform.rotation = Quaternion.Euler(0, 0, rotations);
    }
    public IEnumerator RotateObjectLeft()
    {
        float timer = 0f;
        while (timer <= maxTimer)
        {
            ringOfSwords.transform.Rotate(new Vector3(0, 0, -60) * Time.deltaTime);
            timer += Time.deltaTime;
            yield return null;
        }
        float rotations = ringOfSwords.transform.localRotation.eulerAngles.z / 30;
        rotations = Mathf.Round(rotations);
        rotations *= 30;
        ringOfSwords.transform.rotation = Quaternion.Euler(0, 0, rotations);
    }
    public void ResetSwordGUI()
    {
        ringOfSwords.transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
