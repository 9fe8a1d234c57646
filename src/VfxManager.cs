using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the "_Saturation" float on four materials together; toonHouses' value is taken as the
/// current state for all of them.
/// </summary>
public class VfxManager : MonoBehaviour {
    public Material toonHouses;
    public Material toonShrooms;
    public Material sawRail;
    public Material terrain;

    public float SaturationIncrement;

    private bool bSaturating;
    private bool bDesaturating;

	// Use this for initialization
	void Start () {
        // Values set on material assets can outlast a play session, so every start begins at full
        // saturation.
        toonHouses.SetFloat("_Saturation", 1);
        toonShrooms.SetFloat("_Saturation", 1);
        sawRail.SetFloat("_Saturation", 1);
        terrain.SetFloat("_Saturation", 1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    public void Desaturate()
    {
        // The flags stop a second copy of the same routine; each call first stops the other
        // routine, so the latest call wins.
        StopCoroutine("SaturationRoutine");
        bSaturating = false;
        if (!bDesaturating)
        {
            StartCoroutine("DesaturationRoutine");
        }
    }

    public void Saturate()
    {
        StopCoroutine("DesaturationRoutine");
        bDesaturating = false;
        if (!bSaturating)
        {
            StartCoroutine("SaturationRoutine");
        }
    }

    IEnumerator DesaturationRoutine()
    {
        bDesaturating = true;
        // Starts from the current value so a partial fade carries on, e.g. saturation 0.3 gives
        // progress 0.7.
        float progress = 1.0f - toonHouses.GetFloat("_Saturation");


        // Interpolate
        while (progress < 1.0f)
        {
            // Stepped before the writes and capped at 1, so the last value written is the end.
            // With an increment of 0.25 it writes 0.75, 0.5, 0.25 and 0. SaturationIncrement must
            // be positive or the loop never ends.
            progress = Mathf.Min(progress + SaturationIncrement, 1.0f);
            toonHouses.SetFloat("_Saturation", (1 - progress));
            toonShrooms.SetFloat("_Saturation", (1 - progress));
            sawRail.SetFloat("_Saturation", (1 - progress));
            terrain.SetFloat("_Saturation", (1 - progress));

            yield return new WaitForSeconds(0.02f);
        }

        bDesaturating = false;
    }

    IEnumerator SaturationRoutine()
    {
        bSaturating = true;
        float progress = toonHouses.GetFloat("_Saturation");

        // Interpolate
        while (progress < 1.0f)
        {
            progress = Mathf.Min(progress + SaturationIncrement, 1.0f);
            toonHouses.SetFloat("_Saturation", (progress));
            toonShrooms.SetFloat("_Saturation", (progress));
            sawRail.SetFloat("_Saturation", (progress));
            terrain.SetFloat("_Saturation", (progress));

            yield return new WaitForSeconds(0.02f);
        }

        bSaturating = false;
    }
}
