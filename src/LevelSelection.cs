/*
 * Handles the level-select screen: releasing over a Phase1 to Phase8 collider plays a particle and
 * a sound, hides the MoreApp button, and after one second loads the matching scene index. Update
 * raycasts on release and passes the collider name to EffectAndRun, which starts SelectionEffect,
 * which ends in loadScene. Escape loads scene 11 instead. The static posOfMore keeps the MoreApp
 * button's position across loads of this screen.
 */
using System.Collections;
using UnityEngine;
using PRIDALIN;

public class LevelSelection : MonoBehaviour
{
    public Camera cam;
    public ParticleSystem SelectionParticle;
    Ray ray;
    private RaycastHit hitt;

    public GameObject[] ui;
    public GameObject MoreBtn;
    public Renderer moreBtnRenderr;

    private string nameOfhitt = string.Empty;
    /// <summary>
    /// Static, so it outlives scene loads. A y of 0 is treated as not yet recorded.
    /// </summary>
    public static Vector3 posOfMore = Vector3.zero;
    private void OnEnable()
	{
        MoreButtonManager.instance.SetMoreButton(moreBtnRenderr);
    }
    /// <summary>
    /// Waits half a second before finding MoreApp by name, then shows it and turns its collider
    /// back on.
    /// </summary>
    IEnumerator Start()
    {
        yield return new WaitForSeconds(.5f);
        MoreBtn = GameObject.Find("MoreApp");
       
        if (MoreBtn.name.Equals("MoreApp"))
        {
            MoreBtn.GetComponent<MeshRenderer>().enabled = true;
           
            MoreBtn.GetComponent<BoxCollider>().enabled = true;
        }
        // The first visit stores the button's position. Later visits move it back there, undoing
        // the far-away position set in SelectionEffect.
        if (posOfMore.y == 0)
        {
            posOfMore = MoreBtn.transform.position;
        }
        else
        {
            MoreBtn.transform.position = posOfMore;
        }
    }
    // Update is called once per frame
    void Update()
	{

        if (InputX.GetKeyUp(KeyCode.Escape) && InputX.enabled)
        {
            SoundManager._Instance.TapAnimal();
            InputX.enabled = false;
            LoadLevelManage.instance.LoadScene(11);
        }
		// Selection acts on release, and the hit collider's name picks the action.
		if(InputX.GetMouseButtonUp(0))
		{
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hitt))
            {
                nameOfhitt = hitt.collider.name;
                EffectAndRun();
            }
               
        }
    }

    void EffectAndRun()
    {
         // MoreA is matched but does nothing here, and names not listed are ignored. The stored
         // name is cleared afterwards in every case.
         switch (nameOfhitt)
        {
            case "MoreA":
                
                    break;
            case "Phase1":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase2":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase3":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase4":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase5":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase6":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase7":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
            case "Phase8":
                StartCoroutine(SelectionEffect(hitt.transform));
                break;
        }
        nameOfhitt = string.Empty;
    }

    /// <summary>
    /// hitt.point is read before the first wait, so a raycast in a later frame cannot move the
    /// particle. The scene choice comes from the transform passed in.
    /// </summary>
    IEnumerator SelectionEffect(Transform trans)
    {
       
        InputX.enabled = false;
        Vector3 pos = hitt.point;
        pos.z = 5;
        SelectionParticle.transform.position = pos;
        
        SoundManager._Instance.PlayExtraSounds(SoundManager._Instance.particles[0]);
        SelectionParticle.Play();
        yield return new WaitForSeconds(1f);
        // Hides MoreApp and moves it to (999, 999, 1) before the scene changes.
        if (MoreBtn.name.Equals("MoreApp"))
        {
            MoreBtn.GetComponent<MeshRenderer>().enabled = false;
            MoreBtn.GetComponent<BoxCollider>().enabled = false;
            MoreBtn.transform.position = new Vector3(999, 999, 1);
        }
            loadScene(trans.name);
    }

    /// <summary>
    /// PhaseN tells the ad manager the level screen is closing and then loads build index N. Any
    /// other name loads nothing.
    /// </summary>
    void loadScene(string nameOfScene)
    {
        switch (nameOfScene)
        {
            case "Phase1":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(1);
                break;
            case "Phase2":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(2);
                break;
            case "Phase3":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(3);
                break;
            case "Phase4":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(4);
                break;
            case "Phase5":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(5);
                break;
            case "Phase6":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(6);
                break;
            case "Phase7":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(7);
                break;
            case "Phase8":
				PRIDALIN.Ads.PRIDALINAdmanager.Instance.LevelScreenWillClose();
                LoadLevelManage.instance.LoadScene(8);
                break;
        }
        }


}
