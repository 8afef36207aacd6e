/*
 * Drives an NPC that plays voice clips while morphing a head mesh between phoneme shapes timed by
 * XML data, and that performs scripted moves, turns and head-look fades. Start checks the head
 * meshes and parses each lipsync asset into parallel shape and millisecond arrays; ParseXML leaves
 * the state READY. Talk, MoveTo and Rotate switch the state to LIPSYNC, MOVE or ROTATE, which
 * Update advances each frame until it returns to READY. Talk index i uses audios[i] and lipsync[i]
 * together, and the head-look fade runs alongside whatever state is active.
 */
using UnityEngine;

public class NpcLipsync : MonoBehaviour
{
    public string nombre;
    public Transform cabeza;
    public Animation animation;
	/// <summary>
	/// Suffix of the idle clip name: 1 selects "idle1", which is crossfaded only if the Animation
	/// holds that clip.
	/// </summary>
	public int numIdle = 1;

    /// <summary>
    /// Shapes indexed by the b attribute of each ph element; all must share the head mesh's vertex
    /// count, and index 0 is the rest pose used at start and end.
    /// </summary>
    public Mesh[] cabezas;
	public AudioClip[] audios;
    public TextAsset[] lipsync;
	public float blending = 0.2f;

	private GameManager		 _gameManager;
	private CharacterController _controller;
	private HeadLookController _headLookController;
	private float				_gravity;
	
	protected enum State 
	{ 
		LOADING,
		READY,
		LIPSYNC,
		MOVE,
		ROTATE
	};
	
    /// <summary>
    /// LOADING lasts until ParseXML or SetPosition; if Start returns early it stays, and Talk is
    /// refused.
    /// </summary>
    private State _state = State.LOADING;
    private float _currentTime = 0;
    /// <summary>
    /// _phonema[talk][k] and _time[talk][k] come from the same ph element: the target shape and the
    /// millisecond by which it is fully reached.
    /// </summary>
    private int[][] _phonema;
    private int[][] _time;
    /// <summary>
    /// Starts at -1 so the first lipsync frame is treated as a new entry.
    /// </summary>
    private int _currentPhIndex;
    /// <summary>
    /// _currentPhNum is the shape morphed from and _newPhNum the shape morphed to; they are equal
    /// once a morph completes.
    /// </summary>
    private int _currentPhNum = 0;
    private float _currentPhTime = 0;
    private int _newPhNum = 0;
    private float _startPhTime = 0;
    private int _indexTalk = 0;
	private int _vertexCount;
	private Mesh cabezaMesh;
	
	private Quaternion _originalRotation;
	private Vector3 _moveTo_direction;
	private float 	_moveTo_time;
	private float 	_moveTo_speed_rotation;
	private float 	_moveTo_currentTime;
	private Quaternion _moveTo_rotation;
	
	private float 	_rotate_time;
	private float 	_rotate_currentTime;
	private float 	_rotate_perSecond;
	
	private float 	_headLook_originalEffect;
	private float 	_headLook_effect;
	private float 	_headLook_currentTime;
	private float 	_headLook_time;
	private bool 	_headLooking = false;

	/// <summary>
	/// Stops any head-look fade; the controller's effect keeps its last value.
	/// </summary>
	public void Reset() {
		Debug.Log("NpcLipsync::Reset");
		_headLooking = false;
		_headLook_originalEffect = 0;
	}
	
    protected void Start() {
		_gameManager = GameManager.GetInstance();
		// Speed in units per second removed from the MoveTo velocity's y each second.
		_gravity = 10;
		
		if (animation == null) {
			animation = gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
		}
		
		if (cabeza == null) {
			cabeza = transform.Find("FURRIA/cabeza");
		}
		
        _state = State.LOADING;

        // A null entry or fewer than two shapes aborts setup, leaving the state LOADING.
        for (int i = 0; i < cabezas.Length; i++)
        {
            if (cabezas[i] == null)
            {
                Debug.LogError("NpcLipsync::"+transform.name+" mcabezas  " + i + " has not been setup correctly");
                return;
            }
        }

        if (cabezas.Length < 2)
        {
            Debug.LogError("NpcLipsync::"+transform.name+" needs at least 2 mcabezas");
            return;
        }

        _newPhNum = 0;
        _currentPhNum = 0;
        _currentPhIndex = -1;
		
		// The rest pose is shown on the MeshFilter, while morphing writes into the
		// SkinnedMeshRenderer's shared mesh.
		MeshFilter mesh = cabeza.GetComponent(typeof(MeshFilter)) as MeshFilter;
        mesh.sharedMesh = cabezas[_currentPhNum];
		cabezaMesh = (cabeza.GetComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer).sharedMesh;
		_vertexCount = cabezaMesh.vertexCount;
        for (int i = 0; i < cabezas.Length; i++)
        {
            if (cabezas[i].vertexCount != _vertexCount)
            {
                Debug.LogError("mcabezas at " + i + " doesn't have the same number of vertices as the first mesh. ");
                return;
            }
        }
		
		_controller = GetComponent(typeof(CharacterController)) as CharacterController;
		_headLookController = GetComponent(typeof(HeadLookController)) as HeadLookController;
		
        ParseXML();
		
		if (animation["idle"+numIdle.ToString()]!=null){
			animation.CrossFade("idle"+numIdle.ToString(), blending);
		}
    }

	/// <summary>
	/// Also moves the NPC out of LOADING, so it can talk afterwards.
	/// </summary>
	public void SetPosition (Vector3 position, Quaternion rotation) {
		_state = State.READY;
		transform.position = position;
		transform.rotation = rotation;
	}

	/// <summary>
	/// The look target is set at once; Update fades the controller's effect from its current value
	/// to effect over time seconds.
	/// </summary>
	public void LookAt (Vector3 position, float time, float effect) {
		_headLook_originalEffect = _headLookController.effect;
		_headLook_time = time;
		_headLook_effect = effect;
		_headLook_currentTime = 0;
		_headLooking = true;
		
		_headLookController.target = position;
	}
	
	/// <summary>
	/// Turns about the vertical axis at angle/time degrees per second: 90 over 2 s gives 45 per
	/// second.
	/// </summary>
	public void Rotate(float angle, float time) {
		Debug.Log("NpcLipsync::Rotate " +angle+" "+time);
		_rotate_currentTime = 0;
		_rotate_perSecond = angle/time;
		_rotate_time = time;
		
		_state = State.ROTATE;
	}

	public void MoveTo(Vector3 position, float time_move, float speed_rotation) {
		_originalRotation = transform.rotation;
		_moveTo_time = time_move;
		_moveTo_speed_rotation = speed_rotation;
		_moveTo_direction = position-transform.position;
		_moveTo_rotation = Quaternion.LookRotation(_moveTo_direction);
		_moveTo_currentTime = 0;
		
		// Turns the offset into a velocity: (4,0,0) over 2 s becomes (2,0,0) per second.
		_moveTo_direction *= (1/_moveTo_time);
		
		_state = State.MOVE;
	}
	
	/// <summary>
	/// Only starts from READY; the audio clip and phoneme data both come from indexTalk, and
	/// blending sets the body animation crossfade.
	/// </summary>
	public void Talk(int indexTalk, string animationName, float blending) {
		_indexTalk = indexTalk;
		if (_state != State.READY) {
			Debug.Log(" !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! npcLipsync CONCURRENCIA #"+name+"# es estado no es READY debe estar hablando ya");
			return;
		}
		
		_state = State.LIPSYNC;
		_currentTime = 0;
		audio.clip = audios[_indexTalk];
		audio.Play();
		animation.CrossFade(animationName, blending);
	}
	
	/// <summary>
	/// Cuts the talk short; the head keeps whatever shape it had, unlike the ending reached through
	/// FinalLipsync.
	/// </summary>
	public void EndTalk() {
		audio.Stop();
		_state = State.READY;
	}
	
    protected void Update() {
		if (_headLooking) {
			_headLook_currentTime += Time.deltaTime;
			if (_headLook_currentTime < _headLook_time) {
				float t = _headLook_currentTime/_headLook_time;
				_headLookController.effect = Mathf.Lerp(_headLook_originalEffect, _headLook_effect, t);
			} else {
				_headLooking = false;
			}
		}
		
		switch (_state) {
			case State.LIPSYNC: {
				_currentTime += Time.deltaTime;
				// Times are compared in milliseconds; -1 means the last ph time of this talk has
				// passed.
				int index = GetPhonema(_currentTime*1000);
				if (index == -1) {
					FinalLipsync();
				} else {

					// On a new entry, a morph that did not finish has its target taken as the new
					// start shape, so the mouth may jump to it.
					if (_currentPhIndex != index) {
						
						if (_newPhNum != _currentPhNum)
						{
							_currentPhNum = _newPhNum;
						}
						_currentPhIndex = index;
						_newPhNum = _phonema[_indexTalk][_currentPhIndex];
						_currentPhTime = _time[_indexTalk][_currentPhIndex];
						// Starting 10 ms back keeps the divisor positive: GetPhonema ensures
						// _currentPhTime is ahead of now, so the span exceeds 10.
						_startPhTime = _currentTime*1000-10.0f;
						
					}

					
					if (_newPhNum != _currentPhNum)
					{
						// Example: the entry is reached at 100 ms with t attribute 300, so start
						// is 90; at 195 ms, t = 105/210 = 0.5.
						float t = (_currentTime*1000-_startPhTime)/(_currentPhTime-_startPhTime);
						
						SetMorph(t);
						
						// Once the target is reached the shapes match, and no morphing happens
						// until the next entry.
						if (t >= 1.0f) {
							_currentPhNum = _newPhNum;
						}
					}
				}
			} break;

			case State.ROTATE: {
				_rotate_currentTime += Time.deltaTime;
				if (_rotate_currentTime < _rotate_time) {
					transform.RotateAround( transform.position,  Vector3.up , _rotate_perSecond*Time.deltaTime);
				} else {
					_state = State.READY;
				}
			} break;

			
			case State.MOVE: {
				_moveTo_currentTime += Time.deltaTime; 
				if (_moveTo_currentTime < _moveTo_time) {
					// The y velocity keeps dropping, so the fall speeds up over the move.
					_moveTo_direction.y -= _gravity*Time.deltaTime;
					_controller.Move(_moveTo_direction*Time.deltaTime);
					// Rotation factor is elapsed time times speed_rotation: speed 2 completes the
					// turn after 0.5 s, after which Quaternion.Lerp holds the factor at 1.
					transform.rotation = Quaternion.Lerp(_originalRotation, _moveTo_rotation, _moveTo_currentTime*_moveTo_speed_rotation);
				} else {
					_state = State.READY;
				}
				
			} break;
		
		}
    }	

	public float GetTimeTalk(int indexTalk) {
		return audios[indexTalk].length;

	}

    private void FinalLipsync() {
		audio.Stop();
		_state = State.READY;
        _newPhNum = 0;
        SetMorph(1);
		if (animation["idle"+numIdle.ToString()]!=null){
			animation.CrossFade("idle"+numIdle.ToString(), blending);
		}
    }

    /// <summary>
    /// Linear search for the first entry whose time is still ahead of msTime.
    /// </summary>
    private int GetPhonema(float msTime) {
        bool find = false;
        int i = 0;
        while (!find && i < _time[_indexTalk].Length) {
            if (msTime < _time[_indexTalk][i]) {
                find = true;
            }
            else {
                ++i;
            }
        }
        if (find) {
            return i;
        }
        return -1;
    }
	
	Vector3[] _setMorph_v0;
	Vector3[] _setMorph_v1;
	Vector3[] _setMorph_vf;
	
	/// <summary>
	/// Writes a per-vertex blend of the two shapes into the head mesh; t = 1 gives exactly
	/// cabezas[_newPhNum]. Bounds are recalculated so they enclose the new vertices.
	/// </summary>
	private void SetMorph(float t) {
		_setMorph_v0 = cabezas[_currentPhNum].vertices;
        _setMorph_v1 = cabezas[_newPhNum].vertices;
		_setMorph_vf = new Vector3[_vertexCount];

        for (int i = 0; i < _vertexCount; i++)
        {
            _setMorph_vf[i] = Vector3.Lerp(_setMorph_v0[i], _setMorph_v1[i], t);
        }
		
		cabezaMesh.vertices = _setMorph_vf;
		cabezaMesh.RecalculateBounds();
	}
	
    /// <summary>
    /// Each lipsync asset must hold ph elements with integer b and t attributes, or int.Parse
    /// throws. The method ends by snapping the head to shape 0 and setting READY.
    /// </summary>
    private void ParseXML() {
        _phonema = new int[lipsync.Length][];
        _time = new int[lipsync.Length][];

        for (int j = 0; j < lipsync.Length; j++)
        {
            string xmlCode = lipsync[j].text;
            string xmlData = "";
            for (int i = 0; i < xmlCode.Length; i++)
            {
                xmlData += xmlCode[i];
            }
            System.Xml.XmlDocument xmlObject = new System.Xml.XmlDocument();
            // A null resolver stops external DTDs or entities from being fetched while loading.
            xmlObject.XmlResolver = null;
            xmlObject.LoadXml(xmlData);

            System.Xml.XmlNodeList nodeList = xmlObject.GetElementsByTagName("ph");
            int total = nodeList.Count;

            _phonema[j] = new int[total];
            _time[j] = new int[total];

            for (int i = 0; i < total; i++)
            {
                _phonema[j][i] = int.Parse((nodeList.Item(i) as System.Xml.XmlElement).GetAttribute("b"));
                _time[j][i] = int.Parse((nodeList.Item(i) as System.Xml.XmlElement).GetAttribute("t"));
            }
        }

        _newPhNum = 0;
        _currentPhNum = 0;

        SetMorph(1);
		_state = State.READY;
    }
}
