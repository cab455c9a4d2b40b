/*
 * On Escape release with input enabled, ends the home view, plays a tap sound and hides itself;
 * any disabling starts the home view again.
 */
using UnityEngine;

public class backShopScreen : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        if (PRIDALIN.InputX.GetKeyUp(KeyCode.Escape) && PRIDALIN.InputX.enabled)
        {
            PRIDALINExitPopupInteraction.HomeViewEnded();
            SoundManager._Instance.TapAnimal();
            this.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        PRIDALINExitPopupInteraction.HomeViewStarted();
    }
}
