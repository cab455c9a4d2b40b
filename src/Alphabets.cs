using UnityEngine;
using PRIDALIN;

/// <summary>
/// Phase 1's letter painter. While isDraw and the button is held, the pointer paints the tracer
/// with myTexture's colours into a paint texture shown as the tracer's main texture. Every painted
/// pixel belongs to the part active when it was painted, so one stroke can be wiped alone.
/// </summary>
public class Alphabets : MonoBehaviour
{
	public static Alphabets instance;

	/// <summary>
	/// The letters' shared material; GenerliseScriptCharDraw sets its "_ColorRefTex".
	/// </summary>
	public Material mat;
	public Texture2D myTexture;
	public MeshRenderer tracer;
	public bool isDraw;
	/// <summary>
	/// Brush radius in pixels of myTexture.
	/// </summary>
	public int brushSize = 8;

	Texture2D paint;
	/// <summary>
	/// The part that painted each pixel (index y * width + x), 0 for none.
	/// </summary>
	int[] owner;
	int part = 1;

	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{
		SetUpPaint();
	}

	/// <summary>
	/// Starts the new letter clean once it is shown: its tracer appears 0.2 s after
	/// IntialiaseMethod.
	/// </summary>
	public void invokeMethod()
	{
		Invoke("SetUpPaint", 0.25f);
	}

	void SetUpPaint()
	{
		// OnEnable can run before the caller has handed over a letter.
		if (tracer == null || myTexture == null)
			return;
		paint = new Texture2D(myTexture.width, myTexture.height, TextureFormat.RGBA32, false);
		paint.SetPixels(new Color[myTexture.width * myTexture.height]);
		paint.Apply();
		owner = new int[myTexture.width * myTexture.height];
		part = 1;
		tracer.material.mainTexture = paint;
	}

	public void ActivePart(int n)
	{
		part = n;
	}

	public void ClearPart(int n)
	{
		if (paint == null)
			return;
		for (int i = 0; i < owner.Length; i++)
		{
			if (owner[i] == n)
			{
				owner[i] = 0;
				paint.SetPixel(i % paint.width, i / paint.width, new Color(0, 0, 0, 0));
			}
		}
		paint.Apply();
	}

	void Update()
	{
		if (!isDraw || paint == null || !InputX.GetMouseButton(0))
			return;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(InputX.mousePosition), out hit) && hit.transform == tracer.transform)
			Paint(hit.textureCoord);
	}

	void Paint(Vector2 uv)
	{
		int cx = (int)(uv.x * paint.width);
		int cy = (int)(uv.y * paint.height);
		for (int x = Mathf.Max(cx - brushSize, 0); x <= cx + brushSize && x < paint.width; x++)
		{
			for (int y = Mathf.Max(cy - brushSize, 0); y <= cy + brushSize && y < paint.height; y++)
			{
				int i = y * paint.width + x;
				// Another part's pixels stay its own, so clearing this part leaves them.
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) > brushSize * brushSize || (owner[i] != 0 && owner[i] != part))
					continue;
				owner[i] = part;
				paint.SetPixel(x, y, myTexture.GetPixel(x, y));
			}
		}
		paint.Apply();
	}
}
