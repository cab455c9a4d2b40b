/*
 * Lets the player trace a path through the checkPoint transforms in order by dragging a scaled
 * copy of the current checkpoint. Update starts a drag on a press over the current checkpoint,
 * moves the copy with the pointer, and calls CheckPointTest each frame. CheckPointTest advances
 * cpIndex when the copy reaches the next checkpoint, records line points while the copy stays in a
 * corridor along the segment, and resets the line when it strays. GetPoint runs every 0.1 s and
 * sets readyForPoint, which limits recording to one point per tick.
 */
using UnityEngine;
using System.Collections.Generic;
using PRIDALIN;

public class MScript : MonoBehaviour {

	 Ray  ray;
     RaycastHit hit;
     Camera cam;
     /// <summary>
     /// True while a copy follows the pointer. Every path that ends a stroke clears it and destroys
     /// dragObject.
     /// </summary>
     bool isDragging;
	 string hittedObject;
	 Transform dragObject;
	 /// <summary>
	 /// Set by GetPoint and cleared each time a point is added.
	 /// </summary>
	 bool readyForPoint;
	 /// <summary>
	 /// Recorded points stay across checkpoints until a reset. pointIndex is the next vertex to
	 /// write.
	 /// </summary>
	 List<Vector3>linePoints = new List<Vector3>();
	 public LineRenderer lineRenderer;
	 int pointIndex;
	/// <summary>
	/// Index of the checkpoint a stroke must start from. It is never lowered, so after a reset the
	/// next stroke still starts at the same checkpoint.
	/// </summary>
	int cpIndex ;

	Vector3 initialPos;
	public Transform[] checkPoint;
	
    // Use this for initialization
    void Start()
	{
        cam = Camera.main;
		readyForPoint = false;
		// Sets readyForPoint every 0.1 s, starting 0.1 s after Start.
		InvokeRepeating("GetPoint",.1f,.1f);
    }
	 
	
    // Update is called once per frame
    void Update()
	{
        if (InputX.GetMouseButtonDown(0))
		{
            ray = cam.ScreenPointToRay(InputX.mousePosition);
            if (Physics.Raycast(ray, out hit))
			{
                hittedObject = hit.transform.name;
			   // Only a press on the current start checkpoint begins a stroke, and only while a
			   // checkpoint follows it; presses elsewhere are ignored.
			   if(hittedObject.Equals(checkPoint[cpIndex].name) && cpIndex < checkPoint.Length - 1)
			   {
				   Debug.Log("Clicked");
				   isDragging = true;
				  // The copy follows the pointer. Destroying its BoxCollider keeps later raycasts
				  // from hitting the copy through that collider.
				  dragObject= Instantiate(hit.collider.gameObject).transform;
				  dragObject.localScale = new Vector3(0.6f,0.6f,0.6f);
				 Destroy( dragObject.GetComponent<BoxCollider>());
				}	
            }
        }
        if (isDragging)
		{
         	// Uses the copy's screen depth so ScreenToWorldPoint keeps the same distance from the
         	// camera, then flattens z to 0.
         	Vector3 screenSpace = cam.WorldToScreenPoint(dragObject.position);
             screenSpace.x = InputX.mousePosition.x;
             screenSpace.y = InputX.mousePosition.y;
             Vector3 pos = cam.ScreenToWorldPoint(screenSpace);
             pos.z = 0;
             dragObject.position = pos;

   			CheckPointTest(checkPoint,cpIndex,pos);
        }
        if (InputX.GetMouseButtonUp(0))
		{
            // Releasing mid-stroke discards the line. After a checkpoint has been reached,
            // isDragging is already false and nothing happens here.
            if ((isDragging)&&hittedObject.Equals(checkPoint[cpIndex].name))
			{
                isDragging = false;
				linePoints.Clear();
				pointIndex = 0;
				// The line drops to one vertex at checkPoint[0]. The next recorded point
				// overwrites that vertex, because pointIndex is back to 0.
				lineRenderer.SetVertexCount(1);
				lineRenderer.SetPosition(0,checkPoint[0].localPosition);
				Destroy(dragObject.gameObject);
				dragObject = null;
				hittedObject = null;
            }
        }
    }

/// <summary>
/// Compares the world-space pointer with checkpoint localPosition values, so the checks line up
/// only when the checkpoints' parent adds no offset, rotation or scale. Segments must be
/// axis-aligned: if the two checkpoints share neither x nor y, only the target test runs. cpIndex +
/// 1 always exists here, because a drag starts only when cpIndex &lt; Length - 1, and raising
/// cpIndex ends the drag.
/// </summary>
void CheckPointTest(Transform[] checkPoints ,int indexofCp,Vector3 currenPos)
{
		 // Reaching the target's box first advances cpIndex and ends the stroke while keeping the
		 // line. The next stroke must then start from the checkpoint just reached.
		 if(CheckTargetPos(checkPoint[cpIndex+1],currenPos))
		{

			cpIndex++;
				Debug.Log(cpIndex);
				isDragging = false;
				Destroy(dragObject.gameObject);
				dragObject = null;
				hittedObject = null;
				return;
		}
	
	// Exact float equality decides the segment's axis.
	if(checkPoints[indexofCp].localPosition.x == checkPoints[indexofCp+1].localPosition.x  )//If vertical
	{
		if(checkPoints[indexofCp].localPosition.y < checkPoints[indexofCp+1].localPosition.y  )//From bottom to Up
		{
			// Upward corridor: y lies between start.y - 0.5 and target.y - 0.5, and x lies within
			// 0.5 of start.x. For start (0,0) and target (0,3), the pointer at (0.2, 1) records a
			// point and at (0.7, 1) resets. Once y passes 2.5, the target box takes over, because
			// it is tested first.
			if(currenPos.y < checkPoint[indexofCp+1].localPosition.y  -.5f) // If y is below the target point
			{
						if(currenPos.y  > checkPoint[indexofCp].localPosition.y  -.5f)
						{
							if(currenPos.x < checkPoint[indexofCp].localPosition.x + 0.5f)
							{
								if(currenPos.x> checkPoint[indexofCp].localPosition.x - 0.5f)
								{
									Debug.Log("Aayo re WorldCup");
                  
			
										// Adds at most one point per GetPoint tick, growing the
										// line by one vertex.
										if(readyForPoint)
										{
										linePoints.Add(dragObject.position);
										lineRenderer.SetVertexCount(linePoints.Count);
										lineRenderer.SetPosition(pointIndex, dragObject.position);
										pointIndex++;
										readyForPoint = false;
										}
					
								}
								else
								{
									// Leaving the corridor clears the stroke and the whole line,
									// but cpIndex stays.
									isDragging = false;
									linePoints.Clear();
									pointIndex = 0;
									lineRenderer.SetVertexCount(1);
									lineRenderer.SetPosition(0,checkPoint[0].localPosition);
									Destroy(dragObject.gameObject);
									dragObject = null;
									hittedObject = null;
								}
							}
							else
							{
								isDragging = false;
								linePoints.Clear();
								pointIndex = 0;
								lineRenderer.SetVertexCount(1);
								lineRenderer.SetPosition(0,checkPoint[0].localPosition);
								Destroy(dragObject.gameObject);
								dragObject = null;
								hittedObject = null;
							}
						}else
						{
							isDragging = false;
							linePoints.Clear();
							pointIndex = 0;
							lineRenderer.SetVertexCount(1);
							lineRenderer.SetPosition(0,checkPoint[0].localPosition);
							Destroy(dragObject.gameObject);
							dragObject = null;
							hittedObject = null;
						}
			}
		
			else
			{
				isDragging = false;
				linePoints.Clear();
				pointIndex = 0;
				lineRenderer.SetVertexCount(1);
				lineRenderer.SetPosition(0,checkPoint[0].localPosition);
				Destroy(dragObject.gameObject);
				dragObject = null;
				hittedObject = null;
				return;
			}

					
			
		}else if(checkPoints[indexofCp].localPosition.y > checkPoints[indexofCp+1].localPosition.y  )
		{
			// Downward corridor: y lies between target.y + 0.5 and start.y + 0.5, with the same x
			// limit.
			if(currenPos.y < checkPoint[indexofCp].localPosition.y+ .5f)
			{
						if(currenPos.y> checkPoint[indexofCp+1].localPosition.y+.5f)
						{
							if(currenPos.x < checkPoint[indexofCp].localPosition.x + 0.5f)
							{
								if(currenPos.x> checkPoint[indexofCp].localPosition.x - 0.5f)
								{
										if(readyForPoint)
										{
										linePoints.Add(dragObject.position);
										lineRenderer.SetVertexCount(linePoints.Count);
										lineRenderer.SetPosition(pointIndex, dragObject.position);
										pointIndex++;
										readyForPoint = false;
										}
					
								}
								else
								{
									isDragging = false;
									linePoints.Clear();
									pointIndex = 0;
									lineRenderer.SetVertexCount(1);
									lineRenderer.SetPosition(0,checkPoint[0].localPosition);
									Destroy(dragObject.gameObject);
									dragObject = null;
									hittedObject = null;
								}
							}
							else
							{
								isDragging = false;
								linePoints.Clear();
								pointIndex = 0;
								lineRenderer.SetVertexCount(1);
								lineRenderer.SetPosition(0,checkPoint[0].localPosition);
								Destroy(dragObject.gameObject);
								dragObject = null;
								hittedObject = null;
							}
						}
						else
						{
							isDragging = false;
								linePoints.Clear();
								pointIndex = 0;
								lineRenderer.SetVertexCount(1);
								lineRenderer.SetPosition(0,checkPoint[0].localPosition);
								Destroy(dragObject.gameObject);
								dragObject = null;
								hittedObject = null;
						}
			}
			else
			{
						isDragging = false;
						linePoints.Clear();
						pointIndex = 0;
						lineRenderer.SetVertexCount(1);
						lineRenderer.SetPosition(0,checkPoint[0].localPosition);
						Destroy(dragObject.gameObject);
						dragObject = null;
						hittedObject = null;
			}
		
		}	
	}else if(checkPoints[indexofCp].localPosition.y  == checkPoints[indexofCp+1].localPosition.y )//if Horizondal
	{
		if(checkPoints[indexofCp].localPosition.x < checkPoints[indexofCp+1].localPosition.x  ) //if from  left to right
		{
					// Rightward corridor: x lies between start.x - 0.5 and target.x - 0.5, and y
					// lies within 0.5 of start.y.
					if(currenPos.x < checkPoint[indexofCp+1].localPosition.x-0.5f)
					{
						if(currenPos.x >checkPoint[indexofCp].localPosition.x - 0.5f)
						{
							if(currenPos.y < checkPoint[indexofCp].localPosition.y + 0.5f)
							{
								if(currenPos.y > checkPoint[indexofCp].localPosition.y-0.5f)
								{
									if(readyForPoint)
									{
										linePoints.Add(dragObject.position);
										lineRenderer.SetVertexCount(linePoints.Count);
										lineRenderer.SetPosition(pointIndex, dragObject.position);
										pointIndex++;
										readyForPoint = false;
									}

								}
								else
								{
									isDragging = false;
									linePoints.Clear();
									pointIndex = 0;
									lineRenderer.SetVertexCount(1);
									lineRenderer.SetPosition(0,checkPoint[0].localPosition);
									Destroy(dragObject.gameObject);
									dragObject = null;
									hittedObject = null;
								}
							}
							else
							{
							isDragging = false;
							linePoints.Clear();
							pointIndex = 0;
							lineRenderer.SetVertexCount(1);
							lineRenderer.SetPosition(0,checkPoint[0].localPosition);
							Destroy(dragObject.gameObject);
							dragObject = null;
							hittedObject = null;
							}
						}
						else
						{
							isDragging = false;
							linePoints.Clear();
							pointIndex = 0;
							lineRenderer.SetVertexCount(1);
							lineRenderer.SetPosition(0,checkPoint[0].localPosition);
							Destroy(dragObject.gameObject);
							dragObject = null;
							hittedObject = null;
						}
					}
					else
					{
						isDragging = false;
						linePoints.Clear();
						pointIndex = 0;
						lineRenderer.SetVertexCount(1);
						lineRenderer.SetPosition(0, checkPoint[0].localPosition);
						Destroy(dragObject.gameObject);
						dragObject = null;
						hittedObject = null;
					}
			
			
		}else // if From right to left
		{
					// Leftward mirror: x between target.x + 0.5 and start.x + 0.5.
					if(currenPos.x < checkPoint[indexofCp].localPosition.x+0.5f)
					{
						if(currenPos.x >checkPoint[indexofCp+1].localPosition.x + 0.5f)
						{
							if(currenPos.y < checkPoint[indexofCp].localPosition.y + 0.5f )
							{
								if(currenPos.y > checkPoint[indexofCp].localPosition.y - 0.5f)
								{
									if(readyForPoint)
									{
										linePoints.Add(dragObject.position);
										lineRenderer.SetVertexCount(linePoints.Count);
										lineRenderer.SetPosition(pointIndex, dragObject.position);
										pointIndex++;
										readyForPoint = false;
									}

								}
								else
								{
									isDragging = false;
									linePoints.Clear();
									pointIndex = 0;
									lineRenderer.SetVertexCount(1);
									lineRenderer.SetPosition(0,checkPoint[0].localPosition);
									Destroy(dragObject.gameObject);
									dragObject = null;
									hittedObject = null;
								}
							}
							else
							{
							isDragging = false;
							linePoints.Clear();
							pointIndex = 0;
							lineRenderer.SetVertexCount(1);
							lineRenderer.SetPosition(0,checkPoint[0].localPosition);
							Destroy(dragObject.gameObject);
							dragObject = null;
							hittedObject = null;
							}
						}
						else
						{
							isDragging = false;
							linePoints.Clear();
							pointIndex = 0;
							lineRenderer.SetVertexCount(1);
							lineRenderer.SetPosition(0,checkPoint[0].localPosition);
							Destroy(dragObject.gameObject);
							dragObject = null;
							hittedObject = null;
						}
					}
					else
					{

						        isDragging = false;
								linePoints.Clear();
								pointIndex = 0;
								lineRenderer.SetVertexCount(1);
								lineRenderer.SetPosition(0,checkPoint[0].localPosition);
								Destroy(dragObject.gameObject);
								dragObject = null;
								hittedObject = null;
					}
		}
	}
}

/// <summary>
/// Takes a Vector2, so the z of the Vector3 passed in is dropped. Returns true only strictly inside
/// the 1 by 1 square centred on the target's local x and y.
/// </summary>
bool CheckTargetPos(Transform TargetCheckPoint,Vector2 currenPos)
{
	if(currenPos.x > TargetCheckPoint.localPosition.x - 0.5f )
	{

		if(currenPos.x < TargetCheckPoint.localPosition.x + 0.5f)
		{
			if(currenPos.y < TargetCheckPoint.localPosition.y + 0.5f )
			{
				if(currenPos.y > TargetCheckPoint.localPosition.y - 0.5f)
				{
					return true;
				}
			}
		}
	}
	return false;
}
/// <summary>
/// Called by the InvokeRepeating set up in Start.
/// </summary>
void GetPoint()
{
    readyForPoint = true;
}
}
