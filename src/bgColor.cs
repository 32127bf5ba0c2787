/*
 * Picks one set of six tint colors from the current weather theme and applies them to the
 * background layers and both cloud layers. The theme string comes from the game manager's
 * weatherThemes array indexed by gameWeather. A switch maps each known string to a palette built
 * from the private color fields. This happens once in Start, so a later change of gameWeather
 * leaves the tints as they are until the component starts again. Each referenced object needs the
 * component kind its tint is written through.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class bgColor : MonoBehaviour
{
    public gameManager myGameManager;
    public GameObject fg;
    public GameObject bg;
    public GameObject bggradient;
    public GameObject bg1;
    public GameObject bg2;
    public GameObject clouds1;
    public GameObject clouds2;

    /// <summary>
    /// Solid background tints, one per theme. The rain tint uses the three-argument constructor,
    /// which still gives full alpha because Unity's Color sets alpha to 1 when it is omitted.
    /// </summary>
    private Color bgBlue = new Color(0.518f, 0.659f, 0.718f, 1);
    private Color bgRain = new Color(0.36f, 0.42f, 0.45f);
    private Color bgCheering = new Color(0.18f, 0.22f, 0.26f, 1);
    private Color bgSunrise = new Color(1f, 0.97f, 0.80f, 1);
    private Color bgSunset = new Color(1f, 0.64f, 0.40f, 1);
    private Color bgNight = new Color(0.08f, 0.08f, 0.08f, 1);
    private Color bgGreen = new Color(0.32f, 0.72f, 0.40f, 1);
    private Color bgViolet = new Color(0.47f, 0.18f, 0.53f, 1);
    /// <summary>
    /// Gradient overlay tints, paired by suffix with the solid tints above.
    /// </summary>
    private Color bggradientBlue = new Color(0.212f, 0.278f, 0.369f, 1);
    private Color bggradientRain = new Color(0.14f, 0.18f, 0.2f, 1);
    private Color bggradientCheering = new Color(0.58f, 0.74f, 0.8f, 1);
    private Color bggradientSunrise = new Color(1f, 0.62f, 0.51f, 1);
    private Color bggradientSunset = new Color(1f, 0.62f, 0.51f, 1);
    private Color bggradientNight = new Color(0.01f, 0.07f, 0.22f, 1);
    private Color bggradientGreen = new Color(0.18f, 0.36f, 0.22f, 1);
    private Color bggradientViolet = new Color(0.17f, 0.05f, 0.38f, 1);
    /// <summary>
    /// Scenery layer tints. Only the night theme and the cloudy or unmatched themes use their own
    /// pair; every other theme uses the grey pair.
    /// </summary>
    private Color bg1Blue = new Color(0.176f, 0.224f, 0.247f, 1);
    private Color bg1Grey = new Color(0.2f, 0.2f, 0.2f, 1);
    private Color bg1Night = new Color(0.13f, 0.15f, 0.18f, 1);
    private Color bg2Blue = new Color(0.29f, 0.369f, 0.404f, 1);
    private Color bg2Grey = new Color(0.3f, 0.3f, 0.3f, 1);
    private Color bg2Night = new Color(0.09f, 0.10f, 0.13f, 1);
    /// <summary>
    /// Cloud tints. Each switch branch gives both cloud layers the same one of these.
    /// </summary>
    private Color cloudsLight = new Color(1f, 1f, 1f, 1);
    private Color cloudsCloudy = new Color(0.75f, 0.75f, 0.75f, 1);
    private Color cloudsRainy = new Color(0.5f, 0.5f, 0.5f, 1);
    private Color cloudsNight = new Color(0.25f, 0.25f, 0.25f, 1);
    private Color cloudsPink = new Color(0.86f, 0.53f, 0.67f, 1);
    private Color cloudsRed = new Color(0.94f, 0.38f, 0.25f, 1);



    // Start is called before the first frame update
    void Start()
    {
        // Every switch branch assigns all six locals, which lets them be read after the switch
        // without initial values.
        Color bgColorVar;
        Color bggradientColorVar;
        Color bg1ColorVar;
        Color bg2ColorVar;
        Color cloudsColorVar;
        Color clouds2ColorVar;

        // A string that matches no case, including null, lands in default. For example, an
        // unlisted theme gives the blue sky with light clouds.
        switch (myGameManager.weatherThemes[myGameManager.gameWeather])
        {
            
            case "violet":
                bgColorVar = bgViolet;
                bggradientColorVar = bggradientViolet;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsNight;
                clouds2ColorVar = cloudsNight;
                break;
            case "green":
                bgColorVar = bgGreen;
                bggradientColorVar = bggradientGreen;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsRainy;
                clouds2ColorVar = cloudsRainy;
                break;
            case "night":
                bgColorVar = bgNight;
                bggradientColorVar = bggradientNight;
                bg1ColorVar = bg1Night;
                bg2ColorVar = bg2Night;
                cloudsColorVar = cloudsNight;
                clouds2ColorVar = cloudsNight;
                break;
            case "sunset":
                bgColorVar = bgSunset;
                bggradientColorVar = bggradientSunset;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsRed;
                clouds2ColorVar = cloudsRed;
                break;
            case "sunrise":
                bgColorVar = bgSunrise;
                bggradientColorVar = bggradientSunrise;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsPink;
                clouds2ColorVar = cloudsPink;
                break;
            case "cheering":
                bgColorVar = bgCheering;
                bggradientColorVar = bggradientCheering;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsLight;
                clouds2ColorVar = cloudsLight;
                break;
            case "rainy":
                bgColorVar = bgRain;
                bggradientColorVar = bggradientRain;
                bg1ColorVar = bg1Grey;
                bg2ColorVar = bg2Grey;
                cloudsColorVar = cloudsRainy;
                clouds2ColorVar = cloudsRainy;
                break;
            // Differs from the default branch only in the cloud tint: cloudy grey instead of
            // white.
            case "cloudy":
                bgColorVar = bgBlue;
                bggradientColorVar = bggradientBlue;
                bg1ColorVar = bg1Blue;
                bg2ColorVar = bg2Blue;
                cloudsColorVar = cloudsCloudy;
                clouds2ColorVar = cloudsCloudy;
                break;
            default:
                bgColorVar = bgBlue;
                bggradientColorVar = bggradientBlue;
                bg1ColorVar = bg1Blue;
                bg2ColorVar = bg2Blue;
                cloudsColorVar = cloudsLight;
                clouds2ColorVar = cloudsLight;
                break;
        }

        // bg and bggradient are read as Image and the rest as RawImage, so each object must carry
        // that kind of component.
        bg.GetComponent<Image>().color = bgColorVar;
        bggradient.GetComponent<Image>().color = bggradientColorVar;
        bg1.GetComponent<RawImage>().color = bg1ColorVar;
        bg2.GetComponent<RawImage>().color = bg2ColorVar;
        clouds1.GetComponent<RawImage>().color = cloudsColorVar;
        clouds2.GetComponent<RawImage>().color = clouds2ColorVar;

    }
}
