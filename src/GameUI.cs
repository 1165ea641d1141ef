/*
 * Each frame, mirrors the two laborants' substance, the first laborant's DNA and the match fusion
 * into image fill bars.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameUI : MonoBehaviour {
    public Image DNABar;
    public Image FusionBar;
    public Image substanceBar1;
    public Image substanceBar2;
    public Laborant lab1;
    public Laborant lab2;
	void Start () {
		// This reserves room for up to 800 simultaneous LeanTween tweens.
		LeanTween.init(800);
    }

    void Update () {
        // The float cast avoids integer division: 3 of 10 gives 0.3 rather than 0.
        substanceBar1.fillAmount = (float)lab1.currentSubstance / lab1.maxSubstance;
        substanceBar2.fillAmount = (float)lab2.currentSubstance / lab2.maxSubstance;
        DNABar.fillAmount = (float)lab1.currentDNA / lab1.maxDNA;
        FusionBar.fillAmount = (float)GameController.Instance.currentFusion / GameController.Instance.maxFusion;
	}
}
