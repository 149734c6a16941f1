/*
 * Moves the main camera each frame, but only while BancadaControles.g_mostraBancadaControles is
 * set. It reads keys, the scroll wheel and the bancadaControles click flags to pan, zoom, orbit or
 * reset the camera. Panning and zooming use Translate in the camera's local space, and orbiting
 * turns it around the "bancada_atras" object. Running sums of sideways, zoom and rotation
 * movement, plus world-space height and depth checks, limit how far it goes. Some moves also
 * advance matching tutorial steps, and three hints are posted the first time the camera leaves its
 * start position.
 */
using UnityEngine;

public class CameraMoveSimple : MonoBehaviour
{
	Transform _mainCamTransform;
	Transform _bancadaTransform;
	/// <summary>
	/// Captured once in Start; key 1 restores it, and the hint check compares the current position
	/// against it.
	/// </summary>
	Vector3 _originalCamPosition;
	Quaternion _originalCamRotation;

	/// <summary>
	/// Accumulated orbit in degrees, kept near ±40; key 1 resets it with the other two sums.
	/// </summary>
	public float _rotationTotal;
	public float _xTotal;
	public float _zoomTotal;

	void Start()
	{
		_mainCamTransform = Camera.main.transform;
		_bancadaTransform = GameObject.Find ("bancada_atras").transform;
		_originalCamPosition = _mainCamTransform.position;
		_originalCamRotation = _mainCamTransform.rotation;
		_rotationTotal = _xTotal = _zoomTotal = 0;
	}

	void Update ()
	{
		if (BancadaControles.g_mostraBancadaControles)
		{
			if (Input.GetKey(KeyCode.Alpha1) || Input.GetKey(KeyCode.Keypad1) || Win.g_res.levelMain.bancadaControles.clicouCam)
			{
				if (LevelMain.tutPasso == TutPassos.CameraPadrao)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.position = _originalCamPosition;
				_mainCamTransform.rotation = _originalCamRotation;
				_rotationTotal = _xTotal = _zoomTotal = 0;
			}
			
			// Height is limited by world y rather than a sum, so it is not reset by key 1.
			if ((Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W) || Win.g_res.levelMain.bancadaControles.clicouSetaUp) && _mainCamTransform.position.y <= 8f)
			{
				if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, 3.5f * Time.deltaTime, 0);
			}
			else if((Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S) || Win.g_res.levelMain.bancadaControles.clicouSetaDown) && _mainCamTransform.position.y >= -1.2f)
			{
				// This return, like the others below, ends the whole Update for this frame,
				// skipping the remaining input and the hint check.
				if (_zoomTotal > 6.1f && _mainCamTransform.position.y <= -0.4f)
					return;
				if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, -3.5f * Time.deltaTime, 0);
			}
			if((Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A) || Win.g_res.levelMain.bancadaControles.clicouSetaEsq) && _xTotal >= -6f)
			{
				if (_xTotal < 0 && _mainCamTransform.position.z <= -0.4)
					return;
				if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(-3.5f * Time.deltaTime, 0, 0);
				// At 3.5 units per second, the -6 limit is reached after about 1.7 s of holding
				// left.
				_xTotal += -3.5f * Time.deltaTime;
			}
			else if((Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D) || Win.g_res.levelMain.bancadaControles.clicouSetaDir) && _xTotal <= 6f)
			{
				if (_xTotal > 0 && _mainCamTransform.position.z <= -0.4)
					return;
				if (LevelMain.tutPasso == TutPassos.EnquadrarComponentes)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(3.5f * Time.deltaTime, 0, 0);
				_xTotal += 3.5f * Time.deltaTime;
			}
			
			// The limit is checked before adding, so the sum can overshoot by one step, e.g. -0.29
			// minus 0.092 (at 60 fps) gives -0.38.
			if ((Input.GetKey(KeyCode.PageDown) || Input.GetKey(KeyCode.KeypadMinus)) && _zoomTotal >= -0.3f)
			{
				if (LevelMain.tutPasso == TutPassos.ScrollMouse)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, 0, -5.5f * Time.deltaTime);
				_zoomTotal += -5.5f * Time.deltaTime;
			}
			else if((Input.GetKey(KeyCode.PageUp) || Input.GetKey(KeyCode.KeypadPlus)) && _zoomTotal <= 7.4f)
			{
				if (_zoomTotal > 6f && _mainCamTransform.position.y <= -0.4f)
					return;
				if (LevelMain.tutPasso == TutPassos.ScrollMouse)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, 0, 5.5f * Time.deltaTime);
				_zoomTotal += 5.5f * Time.deltaTime;
			}
			
			// Only the scroll sign matters; the speed is fixed at 16.5 units per second and adds
			// to any PageUp/PageDown zoom in the same frame.
			if (Input.GetAxis("Mouse ScrollWheel") < 0 && _zoomTotal >= -0.3f)
			{
				if (LevelMain.tutPasso == TutPassos.ScrollMouse)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, 0, -16.5f * Time.deltaTime);
				_zoomTotal += -16.5f * Time.deltaTime;
			}
			else if(Input.GetAxis("Mouse ScrollWheel") > 0 && _zoomTotal <= 7.4f)
			{
				if (_zoomTotal > 6f && _mainCamTransform.position.y <= -0.4f)
					return;
				if (LevelMain.tutPasso == TutPassos.ScrollMouse)
					LevelMain.SetTutPasso(LevelMain.tutPasso + 1);
				_mainCamTransform.Translate(0, 0, 16.5f * Time.deltaTime);
				_zoomTotal += 16.5f * Time.deltaTime;
			}
			
			if((Input.GetKey(KeyCode.Q) || Win.g_res.levelMain.bancadaControles.clicouSetaTurnEsq) && _rotationTotal <= 40)
			{
				if (_rotationTotal > 0 && _mainCamTransform.position.z <= -0.4)
					return;
				// Orbits about world up through the bancada's position at 40 degrees per second.
				_mainCamTransform.RotateAround(_bancadaTransform.position, Vector3.up, Time.deltaTime * 40);
				_rotationTotal += Time.deltaTime * 40;
			}
			else if((Input.GetKey(KeyCode.E) || Win.g_res.levelMain.bancadaControles.clicouSetaTurnDir) && _rotationTotal >= -40)
			{
				if (_rotationTotal < 0 && _mainCamTransform.position.z <= -0.4)
					return;
				_mainCamTransform.RotateAround(_bancadaTransform.position, Vector3.up, Time.deltaTime * -40);
				_rotationTotal += Time.deltaTime * -40;
			}

			// The flag is set before the messages are added, so the three hints are posted only
			// once.
			if (!Win.g_res.levelMain.Msgs.mostrouMsgCameraControles && _mainCamTransform.position != _originalCamPosition)
			{
				Win.g_res.levelMain.Msgs.mostrouMsgCameraControles = true;
				Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Dica, "Puede usar las teclas Q, W, E, A, S, D y flechas para mover la cámara");
				Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Dica, "Puede controlar el zoom utilizando la rueda de desplazamiento del mouse, las teclas PageUp y PageDown y '-' y '+' en el teclado numérico");
				Win.g_res.levelMain.Msgs.AddMsg(TipoMsgEnum.Dica, "Al hacer clic en el número 1 (uno) del teclado, la cámara volverá a la posición inicial");
			}
		}
	}
}
