/*
 * Runs one charge-then-fire laser cycle while bStartShooting is set. For the first chargingTime
 * seconds, a charge sprite stretches to the first ground hit and fades in. Then the beam and
 * contact sprites show for shootingTime seconds. After that, everything hides, the timer resets
 * and bStartShooting clears, so each shot needs the flag set again. The charge sound plays once
 * and is replaced by the laser sound. That sound is queued to stop at the end of the cycle and
 * again when the object is destroyed.
 */
using UnityEngine;

public class laser : MonoBehaviour
{
    public GameObject laserCharge;
    public GameObject laserBeam;
    public GameObject laserContact;

    public float shootingTime = 2;
    public bool bStartShooting;
    public gameManager myGameManager;

    private float maxDistance = 50f;
    private float chargingTime = 1f;
    private float laserTimer;
    private float audiovolume;
    private bool bChargeSoundPlaying;
    private bool bShootSoundPlaying;

    private void shootLaser()
    {
        if (laserTimer < chargingTime)
        {
            laserCharge.SetActive(true);

            // Casts along the local right direction against the Ground layer, up to 50 units.
            if (Physics2D.Raycast(transform.position, transform.right, maxDistance, LayerMask.GetMask("Ground")))
            {
                RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, transform.right, maxDistance, LayerMask.GetMask("Ground"));
                // Sprite x scale is the hit distance times 20, e.g. ground 3 units away gives a
                // scale of 60.
                laserCharge.transform.localScale = new Vector3(raycastHit2D.distance * 20f, 1, 1);

                // Alpha rises linearly over the charge, e.g. 0.5 s into a 1 s charge gives 0.5.
                laserCharge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, laserTimer / chargingTime);
            }
            else
            {
                laserCharge.transform.localScale = new Vector3(maxDistance * 20f, 1, 1);
                laserCharge.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, laserTimer / chargingTime);
            }

            if (!bChargeSoundPlaying)
            {
                // This falloff reaches 0 at 50 units rather than 20, e.g. 10 units gives (50 − 10)
                // / 50 = 0.8.
                audiovolume = (50 - myGameManager.playerDistance(transform.position)) / 50;
                if (audiovolume < 0)
                    audiovolume = 0;
                AudioManager.instance.Play("laser-charge", audiovolume);
                bChargeSoundPlaying = true;
            }
        }
        else if (laserTimer < shootingTime + chargingTime)
        {
            laserCharge.SetActive(false);
            laserBeam.SetActive(true);
            laserContact.SetActive(true);

            if (Physics2D.Raycast(transform.position, transform.right, maxDistance, LayerMask.GetMask("Ground")))
            {
                RaycastHit2D raycastHit2D = Physics2D.Raycast(transform.position, transform.right, maxDistance, LayerMask.GetMask("Ground"));
                laserBeam.transform.localScale = new Vector3(raycastHit2D.distance * 20f, 1, 1);
                // The contact sprite sits 0.08 units past the hit point along the beam.
                laserContact.transform.localPosition = new Vector3(raycastHit2D.distance + 0.08f, 0, 0);
            }
            else
            {
                laserBeam.transform.localScale = new Vector3(maxDistance * 20f, 1, 1);
                laserContact.transform.localPosition = new Vector3(maxDistance + 0.08f, 0, 0);
            }

            audiovolume = (50 - myGameManager.playerDistance(transform.position)) / 50;
            if (audiovolume < 0)
                audiovolume = 0;
            if (!bShootSoundPlaying)
            {
                audiovolume = (50 - myGameManager.playerDistance(transform.position)) / 50;
                if (audiovolume < 0)
                    audiovolume = 0;
                // Stop only queues a fade in AudioManager, so the charge sound dies out over a
                // short time rather than cutting off.
                AudioManager.instance.Stop("laser-charge");
                AudioManager.instance.Play("laser", audiovolume);
                bShootSoundPlaying = true;
            }
        }
        else
        {
            laserCharge.SetActive(false);
            laserBeam.SetActive(false);
            laserContact.SetActive(false);
            bStartShooting = false;
            laserTimer = 0;
            // Both sound flags are reset here, so the next cycle plays the charge sound again.
            if (bShootSoundPlaying)
            {
                bChargeSoundPlaying = false;
                bShootSoundPlaying = false;
                AudioManager.instance.Stop("laser");
            }
        }
        laserTimer += Time.deltaTime;
    }
    /// <summary>
    /// Queuing both stops keeps a laser removed mid-cycle from leaving its sounds playing; a sound
    /// that is not playing is simply faded and stopped.
    /// </summary>
    private void OnDestroy()
    {
        AudioManager.instance.Stop("laser-charge");
        AudioManager.instance.Stop("laser");
    }
    private void Update()
    {
        if (bStartShooting)
            shootLaser();
    }
}
