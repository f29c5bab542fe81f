// Stand-in for the Unity engine's EventSystem (stubs/): the current one, the selected object, and pointer-over-UI from host state.
namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }

		void OnEnable() { current = this; }
		void OnDisable() { if (ReferenceEquals(current, this)) current = null; }

		public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
		public bool IsPointerOverGameObject() => Input.pointerOverUI;
		public bool IsPointerOverGameObject(int pointerId) => Input.pointerOverUI;
	}
}
