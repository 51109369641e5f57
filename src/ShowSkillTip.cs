/*
 * Shows up to two skill tips on one panel and hides the panel three seconds after the last Show
 * call. Init must run before other code reaches it through Instance.
 */
using UnityEngine;
using System.Collections;

public class ShowSkillTip : MonoBehaviour {

    public static ShowSkillTip Instance;

    public GameObject FullSkillTip;
    public GameObject CrazyRunTip;


    public void Init() {
        Instance = this;
    }

    public void Show(bool fullSkillFlag,bool crazyRunFlag) {
        gameObject.SetActive(true);

        FullSkillTip.SetActive(fullSkillFlag);
        FullSkillTip.transform.localPosition = Vector3.zero;
        CrazyRunTip.SetActive(crazyRunFlag);
        CrazyRunTip.transform.localPosition = Vector3.zero;

        // With both tips on, one sits 30 units above centre and the other 30 below so they don't
        // overlap. A single tip stays at zero.
        if (fullSkillFlag && crazyRunFlag) {
            FullSkillTip.transform.localPosition = new Vector3(0, 30, 0);
            CrazyRunTip.transform.localPosition = new Vector3(0, -30, 0);
        }

        // A newer call restarts the three seconds.
        StopCoroutine("Hide");
        StartCoroutine("Hide");
    }

    IEnumerator Hide() {
        yield return new WaitForSeconds(3);
        gameObject.SetActive(false);
    }
}
