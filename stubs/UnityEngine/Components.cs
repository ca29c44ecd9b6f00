// Stand-in for Unity's plain components and assets (no renderer, no real audio): they keep what is set.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class Sprite : Object
	{
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float playingUntil = -1f;

		public bool isPlaying
		{
			get { return Time.realtimeSinceStartup < playingUntil; }
		}

		public void Play()
		{
			playingUntil = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length);
		}

		public void PlayOneShot(AudioClip oneShotClip, float volumeScale = 1f)
		{
			if (oneShotClip != null)
			{
				playingUntil = System.Math.Max(playingUntil, Time.realtimeSinceStartup + oneShotClip.length);
			}
		}

		public void Stop()
		{
			playingUntil = -1f;
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetTrigger(string name)
		{
			parameters[name] = true;
		}

		public void ResetTrigger(string name)
		{
			parameters[name] = false;
		}

		public void SetBool(string name, bool value)
		{
			parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return parameters.TryGetValue(name, out value) && value;
		}

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
		}
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
			set { System.Array.Resize(ref positions, value); }
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public void SetPositions(Vector3[] newPositions)
		{
			System.Array.Copy(newPositions, positions, System.Math.Min(newPositions.Length, positions.Length));
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Host.Objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && camera.enabled && go.activeInHierarchy && go.CompareTag("MainCamera"))
					{
						return camera;
					}
				}
				return null;
			}
		}

		public int pixelHeight
		{
			get { return Screen.height; }
		}

		public float aspect
		{
			get { return Screen.width / (float)Screen.height; }
		}
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Italian,
		Spanish,
		Portuguese,
		Russian,
		Chinese,
		Japanese,
		Unknown
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public interface IScrollHandler
	{
		void OnScroll(PointerEventData eventData);
	}
}
