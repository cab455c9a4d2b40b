/*
 * Lets the player trace a path through the points array and paints along it into a render texture.
 * A press counts only within 0.3 of the last reached position. While drawing, the pointer is
 * projected onto the current segment, the reached position follows that projection, and pointer
 * hits near the path are painted through drawMaterial. Passing within tolerance of the next point
 * advances lastPoint, optionally jumping through the from/to pairs. The final point fills the
 * texture and calls Complete. Reset restarts the trace and clears the texture.
 */
using UnityEngine;

public class WaypointDraw : MonoBehaviour
{
    public Transform[] points;
    public Camera cam;
    public int lastPoint;
    public float maxDistanceFromPath;
    public float minDistanceBWPoints;
    public float tolerance;
    public Vector3 lastPointPos;
	public complete Complete;
    public bool drawing;
    public bool CustomStart;
    public Texture2D blackTexture;
    public int brushRad;
    public static WaypointDraw Instance;
    public string NameOfobj;
    /// <summary>
    /// Parallel to to: reaching point from[i] moves the trace to point to[i].
    /// </summary>
    public int[] from;
    public int[] to;

    public Material drawMaterial;
    public Material previewMaterial;
    public Material renderPrev;
    public Texture numberReferenceTexture;
    public Texture numberColorTexture;
    Texture2D transparentTexture;
    public RenderTexture renderTex;
    public Transform HelpObj;

    Color[] brushColors;

    public delegate void complete();
    /// <summary>
    /// Instance is set in the constructor, so it holds whichever WaypointDraw was constructed last.
    /// </summary>
    WaypointDraw()
    {
        Instance = this;
    }
    // Use this for initialization
    void Start()
    {
		Reset();
        SetTexturesOnMaterial();
    }

    void LateAdd(){
		Complete = ()=>{
			Debug.Log("Complete");
		}; 
    }
    // Update is called once per frame
    void Update()
    {
        if (PRIDALIN.InputX.GetMouseButtonDown(0))
        {
            // HelpObj sits 0.1 along -z from where the trace stopped; it is hidden while pressing
            // and shown again on release to mark where to resume.
            HelpObj.position = lastPointPos + new Vector3(0, 0, -.1f);
            HelpObj.gameObject.SetActive(false);
            Vector3 mousePos = cam.ScreenToWorldPoint(PRIDALIN.InputX.mousePosition);
            mousePos.z = lastPointPos.z;
            float dis = Vector3.Distance(lastPointPos, mousePos);
            if (dis < .3f)
            {
                drawing = true;
            }
        }
        if (PRIDALIN.InputX.GetMouseButtonUp(0))
        {
            HelpObj.gameObject.SetActive(true);
            drawing = false;
        }
        if (drawing)
        {
            HelpObj.position = lastPointPos + new Vector3(0, 0, -.1f);
            // At the final point there is no next segment, so drawing does nothing.
            if (lastPoint != points.Length - 1)
            {
                Vector3 mousePos = cam.ScreenToWorldPoint(PRIDALIN.InputX.mousePosition);
                // The pointer takes the next point's z so the distances are measured in the path
                // plane.
                mousePos.z = points[lastPoint + 1].position.z;

                Vector3 mouseDirFromPath1 = mousePos - points[lastPoint].position;
                Vector3 path1Dir = points[lastPoint + 1].position - points[lastPoint].position;
                float path1Mag = path1Dir.magnitude;


                float angle = Vector3.Angle(mouseDirFromPath1, path1Dir);
                // Below 90° the pointer lies ahead of the current point along the segment;
                // otherwise the trace does not move.
                if (angle < 90)
                {
                    // Scalar projection onto the segment, clamped to its length. For example, a
                    // segment from (0,0) to (4,0) with the pointer at (1,2) gives dist 1,
                    // meetPoint (1,0), and the pointer 2 units off the path.
                    float dist = Vector3.Dot(mouseDirFromPath1, path1Dir) / path1Mag;
                    dist = Mathf.Clamp(dist, 0, path1Mag);
                    Vector3 meetPoint = Vector3.Normalize(path1Dir) * dist + points[lastPoint].position;

                    // The reached position follows the projection even when the pointer is too far
                    // off to paint, and the next press must start near it.
                    lastPointPos = meetPoint;

                    if (Vector3.Distance(meetPoint,mousePos) < maxDistanceFromPath)
                    {
                        Ray ray = cam.ScreenPointToRay(PRIDALIN.InputX.mousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit))
                        {
                            // The UV of the hit surface is what gets painted.
                            Draw(hit.textureCoord);
                        }
                    }
                    float dis = Vector3.Distance(points[lastPoint + 1].position, meetPoint);
                    if (dis < tolerance)
                    {
                        lastPoint++;
                        if (from.Length > 0)
                        {
                            // Pairs are checked in order against the updated lastPoint, so a to
                            // value that equals a later from chains the jump.
                            for (int i = 0; i < from.Length; i++)
                            {
                                if (from[i] == (lastPoint))
                                {
                                    lastPoint = to[i];
                                    lastPointPos = points[lastPoint].position;
                                    // After a jump drawing stops; a new press near the new point
                                    // is needed.
                                    drawing = false;
                                }
                            }
                        }

                        if (lastPoint == points.Length - 1)
                        {
                            // On the last point the whole render texture is overwritten with
                            // blackTexture before Complete runs.
                            DrawFull();
                            if (Complete != null)
                            {
                                Complete();
                            }
                        }
                    }
                }
            }
        }
    }

    void DrawFull()
    {
        Graphics.Blit(blackTexture, renderTex);
    }

    /// <summary>
    /// Called with each hit UV while tracing; drawMaterial reads _pos alongside the _ImageSize set
    /// in SetTexturesOnMaterial.
    /// </summary>
    public void Draw(Vector2 pos)
    {
        Debug.Log(pos);
        // textureCoord is a 0..1 UV. The render texture is copied to a temporary one and blitted
        // back through drawMaterial, since a blit may not read and write the same texture.
        drawMaterial.SetVector("_pos", pos);
        RenderTexture temp = RenderTexture.GetTemporary(renderTex.width, renderTex.height);
        Graphics.Blit(renderTex, temp);
        Graphics.Blit(temp, renderTex, drawMaterial);
        RenderTexture.ReleaseTemporary(temp);
    }

    public void CreateBrush()
    {
        // Builds a disc brush: with brushRad 4 it is 8 × 8, and pixels at distance 4 or less from
        // (4,4) are opaque black while the rest are transparent. It replaces blackTexture, which
        // DrawFull blits.
        blackTexture = new Texture2D(brushRad * 2, brushRad * 2, TextureFormat.RGBA32, false);
        Vector2 centPos = new Vector2(brushRad, brushRad);
        for (int x = 0; x < brushRad * 2; x++)
        {
            for (int y = 0; y < brushRad * 2; y++)
            {
                if (Vector2.Distance(centPos, new Vector2(x, y)) <= brushRad)
                {
                    blackTexture.SetPixel(x, y, Color.black);
                }
                else
                {
                    blackTexture.SetPixel(x, y, new Color(0, 0, 0, 0));
                }
            }
        }
        blackTexture.Apply();
        brushColors = blackTexture.GetPixels();

    }

    public void SetTexturesOnMaterial()
    {
        previewMaterial.mainTexture = numberColorTexture;
        previewMaterial.SetTexture("_ReferenceTex", numberReferenceTexture);
        previewMaterial.SetTexture("_RenderTexture", renderTex);
        // The z component carries the brush radius as a fraction of the reference width; for
        // example, 10 / 500 = 0.02.
        Vector3 imageSizeWithPensize = new Vector3(numberReferenceTexture.width, numberReferenceTexture.height, (float)brushRad / numberReferenceTexture.width);
        drawMaterial.SetVector("_ImageSize", imageSizeWithPensize);
        drawMaterial.SetTexture("_ReferenceTex", numberReferenceTexture);
        drawMaterial.mainTexture = renderTex;
        renderPrev.mainTexture = renderTex;
    }

    public void Reset()
    {
        lastPoint = 0;
        lastPointPos = points[0].position;
        // The 1 × 1 textures are made once; blackTexture is opaque black unless CreateBrush has
        // replaced it.
        if (!transparentTexture)
        {
            transparentTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            transparentTexture.SetPixel(0, 0, new Color(1, 1, 1, 0));
            transparentTexture.Apply();
            blackTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
            blackTexture.SetPixel(0, 0, new Color(0, 0, 0, 1));
            blackTexture.Apply();
        }

        if (!renderTex)
        {
            Debug.Log("creating rt");
            // A missing render texture comes from the temporary pool, sized like
            // numberColorTexture; OnDestroy returns it.
            renderTex = RenderTexture.GetTemporary(numberColorTexture.width, numberColorTexture.height);
        }
        // Clearing to transparent white wipes any earlier trace.
        Graphics.Blit(transparentTexture, renderTex);
    }

    void OnDestroy()
    {
        RenderTexture.ReleaseTemporary(renderTex);
    }
}
