using MivirenLabs;
using UnityEngine;

public class CameraFollowAlt : MonoBehaviour
{
	[SerializeField]
	private Transform _target;

	// Offsets from the target, one a view.
	[SerializeField]
	private Vector3[] _views;

	private int _view;

	// Until then the camera stays in its intro view.
	private bool _sceneCamera;

	public void SetSceneCamera()
	{
		_sceneCamera = true;
	}

	public void SwitchViews()
	{
		_view = (_view + 1).GetCount(0, _views.Length - 1);
	}

	void Update()
	{
		if (!_sceneCamera) return;
		transform.position = _target.position + _views[_view];
		transform.LookAt(_target.position);
	}
}
