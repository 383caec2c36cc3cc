/*
 * Turns the root object mole(Clone) about y with a left-drag, searching for it each frame until it
 * is found. Yaw becomes its value at press minus the horizontal drag in pixels, with x and z kept
 * at their starting angles: a yaw of 30 dragged 45 pixels right becomes -15.
 */
using UnityEngine;

public class MouseRot : MonoBehaviour {

	GameObject _Target = null;
	Vector3 _rotBorn;
	float _rotPressed;
	Vector3 _posPressed;
	bool _Pressed = false;
	void Start () {
	}

	void Update () {
		if (null == _Target) {
			_Target = GameObject.Find("/mole(Clone)");
			if (null != _Target) {
				_rotBorn = _Target.transform.rotation.eulerAngles;
			}
			_Pressed = false;
		}

		if (null != _Target) {
		    if (!_Pressed && Input.GetMouseButton(0)) {
			    _Pressed = true;
                _rotPressed = _Target.transform.rotation.eulerAngles.y;
                _posPressed = Input.mousePosition;
                // The press and release frames return early, so neither of them rotates the
                // object.
                return;
            } else if (_Pressed && !Input.GetMouseButton(0)) {
			    _Pressed = false;
                return;
            }

            Vector3 posNow = Input.mousePosition;
            if (_Pressed && posNow != _posPressed) {
                Vector3 dis = posNow - _posPressed;
                float rotY = _rotPressed - dis.x * 1.0f;
			    _Target.transform.rotation = Quaternion.Euler(_rotBorn.x, rotY, _rotBorn.z);
			}
        }
	}
}
