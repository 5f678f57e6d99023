/*
 * Turns a child camera left and right from touch or keyboard input, keeping its yaw between -38
 * and 82 degrees. LateUpdate picks the controller by platform: touch on Android and the Horizontal
 * axis in the Windows editor. Each controller sets the target rotation toRoatation and slerps the
 * camera toward it at a rate set by FrameTime. Awake subscribes to MainRoot events, which record
 * the object's angles at game start and switch CenterLight by scene. ViewHouse, OpenHouse and
 * OpenHouseTimer report which doors are in view and whether a house is open.
 */
using UnityEngine;

public class CameraAroundRotate : MonoBehaviour
{
    protected Vector3 BeginTouch;
    protected Vector3 TouchPos;
    protected Vector3 EndBeginTouch;
    protected Vector3 MovePos;
    protected Vector3 ScreenSize;
    private Quaternion toRoatation;
	private int ScreenSizeX;
	private int ScreenSizeY;
	
    private float FrameTime;
    public float horizontalSpeed = 600.0f;
    private float X;//회전각
    private float Y;//회전각
    private float MaxY;//상하 회전 반경를 지정한 한계값
    private float MaxRX;
    private float MaxLX;
    [HideInInspector]
    public float x;//회전각
    [HideInInspector]
    public float y;//회전각
	
	private Camera MyCam;
    private Vector2 PrePos;
    private Vector2 NowPos;
	private MainRoot MainRootScript;
	
    private float def_horizontalSpeed;

    [HideInInspector]
	public bool bRot = false;
	private bool bLeftRot = false;
	private bool bAutoRot = false;
	
	private float fDelta = 0.0f;
	private float fCurrentDelta = 0.0f;
	private float fDegree = 0.0f;
	[HideInInspector]
	public int nFirstDoor = 1;
	[HideInInspector]
	public float fOpenHouseTimer = -1.0f;
	
	public Skybox MainGameSkyBox;
	public Material SkyBoxMaterial;
	public Light CenterLight;

    /// <summary>
    /// Clamps with right as the upper bound and left as the lower: with 82 and -38, 90 becomes 82
    /// and -40 becomes -38.
    /// </summary>
    float ClampAnlge(float angle, float right, float left)
    {

        if (angle >= right)
            return right;
        else if (angle <= left)
            return left;


        return angle;
    }

    protected virtual void EditorKeyController()
    {
        // FrameTime acts as the slerp speed; it drops by 20 per second and stays within 0..10.
        MyCam.transform.localRotation = Quaternion.Slerp(MyCam.transform.rotation, toRoatation, FrameTime * Time.deltaTime);
        FrameTime -= Time.deltaTime * 20;
        FrameTime = Mathf.Clamp(FrameTime, 0.0f, 10.0f);

        if (Input.GetAxis("Horizontal") > 0 || Input.GetAxis("Horizontal") <= 1.0f)
        {
            
            MovePos = Vector3.Normalize(EndBeginTouch - BeginTouch);
            FrameTime = Vector3.Distance(EndBeginTouch, BeginTouch) * Time.deltaTime * 10;
            FrameTime = Mathf.Clamp(FrameTime, 5.0f, 9.0f);

            // X changes by the axis value each frame, which is at most one degree.
            X += Input.GetAxis("Horizontal");
            X = ClampAnlge(X, MaxRX, MaxLX);
            toRoatation = Quaternion.Euler(Y, X, 0);
        }
    }

    protected virtual void EditorController()
    {
        // A zero BeginTouch marks that no drag is active, and releasing the button sets it back to
        // zero.
        if (BeginTouch == Vector3.zero)
        {
            BeginTouch = Input.mousePosition;
            EndBeginTouch = Input.mousePosition;
        }

        MyCam.transform.localRotation = Quaternion.Slerp(MyCam.transform.rotation, toRoatation, FrameTime * Time.deltaTime);
        FrameTime -= Time.deltaTime * 20;
        FrameTime = Mathf.Clamp(FrameTime, 0.0f, 10.0f);

        if (Input.GetMouseButton(0))
        {
            // Only input on the left half of the screen turns the camera, because ScreenSizeX is
            // half the width.
            if (ScreenSizeX >= Input.mousePosition.x)
			{
	            if (Input.mousePosition.x >= 0)
	            {
	                BeginTouch = Input.mousePosition;
	                // MovePos is a unit vector, so X moves at most one degree per frame: dragging
	                // from x 100 to 110 gives MovePos.x of -1, and X grows by 1.
	                MovePos = Vector3.Normalize(EndBeginTouch - BeginTouch);
	                FrameTime = Vector3.Distance(EndBeginTouch, BeginTouch) * Time.deltaTime * 10;
	                FrameTime = Mathf.Clamp(FrameTime, 5.0f, 9.0f);
	
	                X -= MovePos.x;//회전각 값
	                X = ClampAnlge(X, MaxRX, MaxLX);
	                toRoatation = Quaternion.Euler(Y, X, 0);
	                EndBeginTouch = BeginTouch;
	            }
			}
        }
        else
        {
            BeginTouch = Vector3.zero;
        }
    }


    protected void AndroidController()
    {
        MyCam.transform.rotation = Quaternion.Slerp(MyCam.transform.rotation, toRoatation, FrameTime * Time.deltaTime);

        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
			if(ScreenSizeX > touch.position.x)
			{
	            if (touch.position.x >= 0)
	            {
	                if (touch.phase == TouchPhase.Began)
	                {
	                    PrePos = touch.position - touch.deltaPosition;
	                }
	                else if (touch.phase == TouchPhase.Moved)
	                {
	                    NowPos = touch.position - touch.deltaPosition;
	                    // Finger movement is scaled by 0.15: a 20-pixel move to the right gives
	                    // MovePos.x of -3 and raises X by 3 degrees.
	                    MovePos = (PrePos - NowPos) * 0.15f;
	                    FrameTime = Vector3.Distance(EndBeginTouch, BeginTouch) * Time.deltaTime * 10;
	                    // The clamp keeps the slerp rate between 5 and 9 whatever the distance is.
	                    FrameTime = Mathf.Clamp(FrameTime, 5.0f, 9.0f);
	                    X -= MovePos.x;//회전각 값
	                    X = ClampAnlge(X, MaxRX, MaxLX);
	                    toRoatation = Quaternion.Euler(Y, X, 0);
	                    PrePos = touch.position - touch.deltaPosition;
	                }
	                else if (touch.phase == TouchPhase.Ended)
	                {
	                    BeginTouch = Vector3.zero;
	                }
	            }
			}
        }
    }
	
	private void CamSetting()
	{
		toRoatation = Quaternion.identity;
		MyCam.transform.localRotation = toRoatation;
		
		MyCam.transform.localPosition = new Vector3(0, 2.2978010177612305f, 0);
		X = toRoatation.eulerAngles.y;
		Y = MyCam.transform.rotation.y;
		// Yaw limits used by ClampAnlge: -38 to the left and 82 to the right.
		MaxLX = -38.0f;
		MaxRX = 82;
	}

    void Start()
    {
		// Half the width is the boundary for input handling.
		ScreenSizeX = Screen.width/2;
		ScreenSizeY = Screen.height;
		
        def_horizontalSpeed = horizontalSpeed;
        
		// The camera is the first child, so CamSetting can only run after this lookup.
		MyCam = this.transform.GetChild(0).camera;
		CamSetting();
    }
	
	void Instance_ActiveMainGameEventChanged (object sender, MainRoot.MainGameEventChangeReason reason)
	{
		if(reason == MainRoot.MainGameEventChangeReason.StartGame)
		{
			// Game start records this object's current yaw and pitch in x and y.
			x = this.transform.eulerAngles.y;
    		y = this.transform.eulerAngles.x;
		}
		else if(reason == MainRoot.MainGameEventChangeReason.StartWait)
		{
			
		}
	}
	
	void Instance_ActiveSceneEventChanged (object sender, MainRoot.SceneEventChangeReason reason)
	{
		switch(reason)
		{
		case MainRoot.SceneEventChangeReason.ConnectDatabaseScene:
		case MainRoot.SceneEventChangeReason.MainSelectScene:
		case MainRoot.SceneEventChangeReason.None:
			// Scenes not listed here leave the light as it was.
			CenterLight.enabled = false;
			break;
			
		case MainRoot.SceneEventChangeReason.MainGameScene:
			CenterLight.enabled = true;
			break;
		}
	}
	
	/// <summary>
	/// Returns the camera, door index, rotation flags and this object's rotation to their starting
	/// values.
	/// </summary>
	public void Release()
	{
		CamSetting();
		
		nFirstDoor = 1;
		
		bRot = false;
		bLeftRot = false;
		bAutoRot = false;
		
		fDelta = 0.0f;
		fCurrentDelta = 0.0f;
		fDegree = 0.0f;
		
		Quaternion Rotation = Quaternion.Euler (0, 0, 0);
	    this.transform.rotation = Rotation;
	
		x = this.transform.eulerAngles.y;
		y = this.transform.eulerAngles.x;
	}

    private void Awake()
    {
		// 메인루트가 Awake될때 접근하는 객체가 있어 먼저생성.
		GameObject MainRootObject = GameObject.Find ("MainRoot");
		MainRootScript = MainRootObject.GetComponent<MainRoot> ();
		
		MainRootScript.ActiveMainGameEventChanged +=new MainRoot.MainGameEventHandler (Instance_ActiveMainGameEventChanged);
		MainRootScript.ActiveSceneEventChanged +=new MainRoot.SceneEventHandler (Instance_ActiveSceneEventChanged);
		
        x = this.transform.eulerAngles.y;
        y = this.transform.eulerAngles.x;
        nFirstDoor = 1;
    }
	
	public void SetRotation(bool bLeft, float fSpeed)
	{
	}

	void LateUpdate ()
    {
		// Other platforms get no input handling here.
		switch(Application.platform)
        {
			case RuntimePlatform.Android:
                AndroidController();
				break;

			case RuntimePlatform.WindowsEditor:
                EditorKeyController();
				break;
        }
    }
	
	public bool ViewHouse(string tagName)
	{
		// The tag minus its first five characters is the door number; if the rest is not numeric,
		// the method returns false.
		string sTag = tagName.Remove (0,5);
		int doorIndex = 0;
		if(int.TryParse (sTag, out doorIndex) == true)
		{
			// The doors in view are nFirstDoor and the next two, wrapping after 18: first door 5
			// accepts 5, 6 and 7; 17 accepts 17, 18 and 1; and 18 accepts 18, 1 and 2.
			switch(nFirstDoor)
			{
			case 17:
				if(doorIndex == 17)
				{
					return true;
				}
				else if(doorIndex == 18)
				{
					return true;
				}
				else if(doorIndex == 1)
				{
					return true;
				}
				break;
				
			case 18:
				if(doorIndex == 18)
				{
					return true;
				}
				else if(doorIndex == 1)
				{
					return true;
				}
				else if(doorIndex == 2)
				{
					return true;
				}
				break;
				
			default:
				if(doorIndex == nFirstDoor)
				{
					return true;
				}
				else if(doorIndex >= nFirstDoor && doorIndex < (nFirstDoor + 3))
				{
					return true;
				}
				break;
			}
		}
		
		return false;
	}

	public bool OpenHouse()
	{
		// Checks HouseObject1 through HouseObject5 and returns true as soon as the HouseProcess on
		// one's first child has OpenDoor set.
		for(int i = 1; i < 6; ++i)
		{
			string ObjectName = string.Format ("HouseObject{0}", i);
			GameObject HouseObject = GameObject.Find (ObjectName);
			
			Transform HouseChild = HouseObject.transform.GetChild (0);
			HouseProcess HouseScript = HouseChild.GetComponent<HouseProcess>();
			
			if(HouseScript.OpenDoor == true)
				return true;
		}
		return false;
	}
	
	public bool OpenHouseTimer()
	{
		// True only while fOpenHouseTimer is negative, so the default of -1 gives true.
		if(fOpenHouseTimer >= 0.0f)
			return false;

		return true;
	}
}
