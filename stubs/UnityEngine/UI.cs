// Stand-in for Unity's UI (UnityEngine.UI): plain state, nothing is drawn. Written for this project.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		float fill = 1f;

		public Sprite sprite;

		/// <summary>Held in 0..1.</summary>
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}
}
