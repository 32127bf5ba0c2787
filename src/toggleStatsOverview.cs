using UnityEngine;

/// <summary>
/// The overview shows only while the Stats button is held and hides on release.
/// </summary>
public class toggleStatsOverview : MonoBehaviour
{
    public GameObject statsOverview;
    // Update is called once per frame
    void Update()
    {
        statsOverview.SetActive(Input.GetButton("Stats"));
    }
}
