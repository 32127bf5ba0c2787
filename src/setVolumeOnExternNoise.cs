/*
 * Copies the sound-effect volume setting to this object's AudioSource every frame, so a changed
 * setting applies at once.
 */
using UnityEngine;

public class setVolumeOnExternNoise : MonoBehaviour
{
    public gameManager myGameManager;

    private void Update()
    {
        GetComponent<AudioSource>().volume = myGameManager.soundVolume;
    }
}
