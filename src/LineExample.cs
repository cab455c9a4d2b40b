/*
 * Lets the player drag a copy of an object named "TempTarget" and records the copy's path as a
 * LineRenderer polyline. A press that hits that object saves the original's local position and
 * clones it, and each later frame moves the clone to the pointer in the z = 0 plane. Every 0.1 s
 * GetVector sets a flag, so the next dragging frame appends the clone's position as a new line
 * vertex. On release the clone takes the saved local position and is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class LineExample : MonoBehaviour {
    

    public Transform quad1;
    public Transform quad2;
    public Transform quad3;

    /// <summary>
    /// The next vertex of this instance's line; it starts at 0 with each new instance.
    /// </summary>
    public int index =0;

    public LineRenderer linerenderer;

    Vector3 temp;

    int i;

    
    Ray ray;
    RaycastHit hit;
    Camera cam;

    string hittedObject;

    List<Vector3> points = new List<Vector3>();

    bool readyForPoint;

    StateSaver statesaver = new StateSaver();

    float screenToWorldFactor = 10f/Screen.height;
    public bool isDragging;

    Transform dragObject;

    void Start () {
        linerenderer.SetPosition(0,quad1.localPosition);
        // Sampling runs on a 0.1 s timer rather than every frame, so at most about ten vertices
        // are added per second whatever the frame rate.
        InvokeRepeating("GetVector",0.1f,0.1f);
        cam = Camera.main;

    }
	

	void Update () {

        if (PRIDALIN.InputX.GetMouseButtonDown(0))
        {
            ray = cam.ScreenPointToRay(PRIDALIN.InputX.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                hittedObject = hit.transform.name;
                switch (hittedObject)
                {
                    case "TempTarget":
                        isDragging = true;
                        // The original's local position is saved here and applied to the clone on
                        // release.
                        statesaver.SaveState(hit.transform);
                         dragObject = Instantiate(hit.collider.gameObject).transform;                      
                        break;
                   
    
                }
            }
            
        }

          if(isDragging)
        {
            // The screen-space z from WorldToScreenPoint keeps the clone's depth for the
            // conversion back; only x and y follow the pointer before z is forced to 0.
            Vector3 point = cam.WorldToScreenPoint(dragObject.position);
            point.x = PRIDALIN.InputX.mousePosition.x;
            point.y = PRIDALIN.InputX.mousePosition.y;
            Vector3 pos = cam.ScreenToWorldPoint(point);
            pos.z = 0;
            dragObject.position = pos;

            if (readyForPoint)
            {
                // points and index grow together, so after the Add the vertex count is index + 1
                // and index is the last vertex; neither is reset between drags, so the line keeps
                // growing.
                points.Add(dragObject.position);
                linerenderer.SetVertexCount(points.Count);
                linerenderer.SetPosition(index, dragObject.position);
                index = index + 1;
                readyForPoint = false;
            }


            
            
        }

        if (PRIDALIN.InputX.GetMouseButtonUp(0))
        {
            // hittedObject still holds the name from the press, so release handling runs only for
            // a drag that began on TempTarget.
            switch (hittedObject)
            {
                case "TempTarget":
                    isDragging = false;
                    statesaver.DebugValues();
                    statesaver.RevertState(dragObject);
                    Destroy(dragObject.gameObject);
                    dragObject = null;
                    hittedObject = null;
                    break;
            }
        }

    }

    void GetVector()
    {
        readyForPoint = true;
    }
  
}
