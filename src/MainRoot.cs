/*
 * Acts as the game's root controller. It sets the camera field of view from the screen shape,
 * loads or creates a local XML settings file, and runs a per-frame state machine that steps
 * through the database loading requests on SqlTableEditor while updating the loading label. Scene
 * changes are recorded in MainSceneEventReason and announced through ActiveSceneEventChanged;
 * in-game changes use MainGameEventReason and ActiveMainGameEventChanged. Awake must run before
 * Start, because it picks the XOR key for the pattern counter and finds the SqlTableEditor and
 * GameOptionManager that Start and ReadXml use. It also plays and fades background music, switches
 * the view between lobby and game, advances levels as patterns are cleared, and keeps a local
 * clock running across app pauses.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using UnityEngine;
using System.Xml;

/// <summary>
/// Awake and Start read SqlTableEditor and CameraAroundRotate with GetComponent, so both must be on
/// the same GameObject as this component.
/// </summary>
public class MainRoot : MonoBehaviour
{
	/// <summary>
	/// Filled from the UniqueName and Password elements by ReadXml. They are static, so other
	/// scripts read the same values without a MainRoot reference.
	/// </summary>
	public static string NickName = string.Empty;
	public static string Password = string.Empty;

	/// <summary>
	/// Resource folder for background music. SetMainBGMSoundClip appends an enum name to it, so
	/// start_bgm gives Sound/BGM/start_bgm.
	/// </summary>
	private const string strSoundPath = "Sound/BGM/";
	private const string strPath = "Texture/GUI/MainGameWait/";
	private const string strHelpPath = "Texture/GUI/MainGameHelp/";

	/// <summary>
	/// Indexed by ClientDataScript.CurrentLevel in PatternClear. The level must already be in range
	/// when PatternClear reads it; the clamp there only applies after the level advances.
	/// </summary>
	public LevelDesignData[] LevelDesign;
	public AudioSource audioSource;

	/// <summary>
	/// Holds the clip last returned by SetMainBGMSoundClip.
	/// </summary>
	private AudioClip SoundClip;
	/// <summary>
	/// Each name must match a clip file under Sound/BGM, because the name itself becomes the
	/// resource path. PlayBGM relies on zombie_bgm through franken_bgm being four consecutive
	/// values.
	/// </summary>
	private enum MainRootSoundNameList
	{
		rush1 = 0,
		rush2,
		bgm_sample,
		start_bgm,
		zombie_bgm,
		mirra_bgm,
		chineseZombie_bgm,
		franken_bgm
	};

	/// <summary>
	/// Static, so OnApplicationPause and other scripts see the current scene. This class writes it
	/// only through OnActiveSceneEventChanged.
	/// </summary>
	public static MainRoot.SceneEventChangeReason MainSceneEventReason;
	/// <summary>
	/// Set to the scene being left each time OnActiveSceneEventChanged runs.
	/// </summary>
	[HideInInspector]
	public MainRoot.SceneEventChangeReason PrevMainSceneEventReason;

	public MainRoot.MainGameEventChangeReason MainGameEventReason;

	/// <summary>
	/// Current step of the loading state machine in Update. It is static, so it keeps its value
	/// across scene changes and can be set from other scripts; Done is the idle value that no
	/// branch acts on.
	/// </summary>
	[HideInInspector]
	public static MainRoot.ConnectDatabaseEventChangeReason ConnectEventReason;

	/// <summary>
	/// Replaced in Awake by the active object found under this name, so any inspector value is not
	/// used after Awake.
	/// </summary>
	public GameObject MainLobbyScenePrefab;
	public GameObject MainParticlePrefab;
	public Camera MainCamera;
	public MeshRenderer TilePlane;
	public MeshRenderer LobbyBGQuad;

    /// <summary>
    /// Found by name in Start. Update writes loading progress text to its LoadingLabel whenever
    /// that label exists.
    /// </summary>
    public UIStartLoading UIStartLoadingScript;

    private SqlTableEditor SqlTableScript;
    private GameOptionManager OptionManagerScript;
    private ClientUserDataScript ClientDataScript;
    private GameDataManager GameDataManagerScript;
	private UserScoreTableScript ScoreTableScript;

	/// <summary>
	/// Captured once in Start; the field of view is not recomputed if the screen size changes
	/// later.
	/// </summary>
	private int nScreenWidth;
    private int nScreenHeight;

	[HideInInspector]
    public string strNoticeInfo = string.Empty;
	[HideInInspector]
	public bool Inspect;

	public int CurrentGameVersion;
	[HideInInspector]
	public int ServerGameVersion;

	/// <summary>
	/// Loaded from the XML NoticeDay1 and NoticeDay2 elements; -1 matches the default that
	/// CreateXml writes.
	/// </summary>
	public int NoticeDay1 = -1;
	public int NoticeDay2 = -1;
	/// <summary>
	/// Random key chosen in Awake. nCurrentPatternCount is stored XOR-ed with it and must only be
	/// read or written through CurrentPatternCount.
	/// </summary>
	private int nKeyCode;
	private int nCurrentPatternCount;

    /// <summary>
    /// Local clock. Update advances it by smoothDeltaTime each frame while DateTimeInit is true,
    /// and by the whole pause length once after a resume.
    /// </summary>
    [HideInInspector]
	public DateTime CurrentDateTime;
	/// <summary>
	/// Cleared before each current-time request in Update, which stops the clock until it is set
	/// true again.
	/// </summary>
	public bool DateTimeInit;

	/// <summary>
	/// PauseTime marks a pending pause correction. fPauseTimeInterval first holds the realtime at
	/// pause and, after resume, the number of seconds spent paused.
	/// </summary>
	private bool PauseTime;
	private float fPauseTimeInterval;

	public bool bGuestLogin;
	public bool bLogout;
	public bool bConditionPage;

	/// <summary>
	/// Disabled in Start and SetMainScene; enabled by CamUnLock, SetStartGame and SetTutorialGame.
	/// </summary>
	private CameraAroundRotate CamAround;
	/// <summary>
	/// Awake has already run at this point, so SqlTableScript and OptionManagerScript are set
	/// before the current-time request and ReadXml use them.
	/// </summary>
	void Start ()
	{
		//화면의 비율에 따라 카메라 시야각 조절 - 모바일 플랫폼을 위함
		CamAround = transform.GetComponent<CameraAroundRotate>();
		CamAround.enabled = false;
		SqlTableScript.CurrentTimeInfomation();

        nScreenWidth = Screen.width;
	    nScreenHeight = Screen.height;
        CurrentPatternCount = 0;

		// The ratio is height over width. For a 1920x1080 landscape screen: 1080 / 1920 = 0.5625,
		// minus 0.05 = 0.5125, formatted to one decimal as 0.5, times 100 gives a 50 degree field
		// of view.
		float fWidthRatio = (float)nScreenHeight;
		float fHeightRatio = (float)nScreenWidth;
		float fRatio = fWidthRatio / fHeightRatio;
        // Formatting with 0.# and parsing back rounds the ratio to one decimal place. Both steps
        // use the current culture, so the decimal separator matches.
        string strXml = string.Format("{0:0.#}", (fRatio- 0.050f));
        fRatio = System.Convert.ToSingle(strXml);
        fRatio *= 100.0f;
		MainCamera.fieldOfView = fRatio;

        // On the first run the default file is written; on later runs the saved options are
        // applied. ReadXml writes into OptionManagerScript, which Awake has already found.
        if (File.Exists(GetDataPath()))
		{
			ReadXml();
		}
		else
		{
			CreateXml();
		}

		// GameObject.Find returns only active objects by name. If any of these four objects are
		// missing or inactive, GetComponent is called on null and Start throws.
		GameObject clientGO = GameObject.Find("ClientUserData");
        ClientDataScript = clientGO.GetComponent<ClientUserDataScript>();
        GameObject gameGO = GameObject.Find("GameDataManager");
        GameDataManagerScript = gameGO.GetComponent<GameDataManager>();


        GameObject GUIGO = GameObject.Find("StartLoadingGUI");
        UIStartLoadingScript = GUIGO.GetComponent<UIStartLoading>();

        GameObject UserInfoGO = GameObject.Find("UserInfomationData");
        ScoreTableScript = UserInfoGO.GetComponent<UserScoreTableScript>();

		// Starts the scene flow. Subscribers of ActiveSceneEventChanged that are registered by now
		// receive StartLoadingScene.
		OnActiveSceneEventChanged(SceneEventChangeReason.StartLoadingScene);
	}
    void Awake()
    {
		// Random.Range with ints excludes the upper bound, so the key lies in 0 to Int32.MaxValue
		// - 1. It must be set before Start first assigns CurrentPatternCount.
		nKeyCode = UnityEngine.Random.Range(0, Int32.MaxValue);
		SqlTableScript = this.GetComponent<SqlTableEditor>();

		GameObject OptionGO = GameObject.Find("GameOptionInfomation");
		OptionManagerScript = OptionGO.GetComponent<GameOptionManager>();

		// The object must be active at Awake for Find to return it. The stored reference keeps
		// working after SetStartGame deactivates it.
		MainLobbyScenePrefab = GameObject.Find("MainLobbyScenePrefab");
    }
	/// <summary>
	/// Lets other scripts turn the CameraAroundRotate component on or off directly.
	/// </summary>
	public void CamUnLock(bool enable)
	{
		CamAround.enabled = enable;
	}

	//일시정지 이벤트 함수 - 모바일 플랫폼을 고려하여 제작
	//백그라운드 이벤트 실행 체크용
	void OnApplicationPause(bool boolean)
	{
		//Pause 바탕 화면으로 빠져 나올때
		if (boolean) {
            // When the app goes to the background during the main game scene, a garbage collection
            // is forced first.
            if(MainSceneEventReason == SceneEventChangeReason.MainGameScene)
            {
                GC.Collect();
            }

			PauseTime = true;
			// Stores the realtime at pause; on resume this same field is turned into the elapsed
			// pause length.
			fPauseTimeInterval = Time.realtimeSinceStartup;
		}
		else //Play
		{
            // Example: paused at 100 s and resumed at 160 s, the field becomes 60, and the next
            // Update adds 60 seconds to CurrentDateTime.
            fPauseTimeInterval = Time.realtimeSinceStartup - fPauseTimeInterval;
		}
	}
	void Update ()
	{
		if( DateTimeInit == true)
		{		
			// The pause correction is applied once, in place of that frame's delta. If
			// DateTimeInit is false, PauseTime stays set until the clock runs again.
			if(PauseTime) {
				PauseTime = false;
				CurrentDateTime = CurrentDateTime.AddSeconds(fPauseTimeInterval);
				fPauseTimeInterval = 0.0f;
			}
			else {
				CurrentDateTime = CurrentDateTime.AddSeconds(Time.smoothDeltaTime);
			}
		}
		
		// The range None through MainSelectScene covers the first four SceneEventChangeReason
		// values; reordering that enum changes which scenes allow the exit window.
		if (MainSceneEventReason >= MainRoot.SceneEventChangeReason.None && MainSceneEventReason <= MainRoot.SceneEventChangeReason.MainSelectScene
			&& Input.GetKeyUp(UnityEngine.KeyCode.Escape) == true)
		{
			// Instantiate appends (Clone) to the name, so this finds a window that is already
			// open. Escape opens the window when it is absent and closes it when it is present.
			GameObject windowGO = GameObject.Find("UIExit(Clone)");
			if(windowGO == null) {
                GameObject blackGO = (GameObject)Instantiate(Resources.Load("Prefabs/GUIPrefab/UIExit"));
                blackGO.SetActive(true);

				// Parented under the object named Camera with zero local position and unit scale,
				// so it sits at that camera's origin.
				GameObject mainCameraGO = GameObject.Find("Camera");

				blackGO.transform.parent = mainCameraGO.transform;
				blackGO.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				blackGO.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			} else {
				Destroy(windowGO);
			}
		}

		// Each branch of the loading state machine sets ConnectEventReason to Done before issuing
		// its request, so each request runs only once. Update then idles until ConnectEventReason
		// is set to the next step.
		if (MainSceneEventReason == MainRoot.SceneEventChangeReason.ConnectDatabaseScene)
		{
			// None and CurrentTime both restart the clock fetch. SetLogout sets None, so the next
			// pass through this scene begins here.
			if (ConnectEventReason == ConnectDatabaseEventChangeReason.None)
			{
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                DateTimeInit = false;
                SqlTableScript.CurrentTimeInfomation();
			}
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.CurrentTime)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                DateTimeInit = false;
                SqlTableScript.CurrentTimeInfomation();
            }
			else if (ConnectEventReason == ConnectDatabaseEventChangeReason.SelectedUser)
			{
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.SelectUserInfomation();
			}
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.CreateUser)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.CreateUserDatabase();
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.DeleteUser)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.DeleteUserDatabase();
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetGameDatabase)
			{
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "버전 정보를 확인 하는 중";
				}
                SqlTableScript.GetBaseTableInfo();
            }
			else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserDatabase)
			{
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.GetUserBaseTableInfo();
			}
			else if (ConnectEventReason == ConnectDatabaseEventChangeReason.FriendUserInfoSuccess)
			{

			}
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserCharacDatabase)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "영웅 정보를 생성 하는 중";
				}
                SqlTableScript.GetUserCharacBaseTableInfo();
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserItemDatabase)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
				SqlTableScript.GetUserItemTableInfo();
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "아이템 정보를 생성 하는 중";
				}
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserWeaponDatabase)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.GetUserWeaponTableInfo();
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "무기 정보를 생성 하는 중";
				}
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserMaterialDatabase)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
				SqlTableScript.GetUserMaterialTableInfo();
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "재료 정보를 생성 하는 중";
				}
			}
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetUserGameRecordDatabase)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.GetUserRecordTableInfo();
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "기록 정보를 생성 하는 중";
				}
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetScoreDatabase)
            {
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "점수 정보를 읽어 오는 중";
				}
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.GetScoreTableInfo();
            }
            else if (ConnectEventReason == ConnectDatabaseEventChangeReason.GetFriendMessage)
            {
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
                SqlTableScript.GetUserFriendMessageInfo();
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "편지함 정보를 읽어 오는 중";
				}
            }
			else if (ConnectEventReason == ConnectDatabaseEventChangeReason.EndLoading)
			{
				if(UIStartLoadingScript.LoadingLabel != null) {
					UIStartLoadingScript.LoadingLabel.text = "게임을 시작합니다";
				}
				ConnectEventReason = ConnectDatabaseEventChangeReason.Success;
			}
			else if (ConnectEventReason == ConnectDatabaseEventChangeReason.Success)
			{
                ConnectEventReason = ConnectDatabaseEventChangeReason.Done;
				OnActiveSceneEventChanged(SceneEventChangeReason.MainSelectScene);
			}
        }
    }
    /// <summary>
	/// DataPath 정보를 얻음.
	/// </summary>
	/// <returns></returns>
	private string GetDataPath()
	{
		string filePath = string.Empty;
		// The settings file lives under Application.persistentDataPath, which persists between app
		// launches. Every read and write of the file in this class goes through this path.
		filePath = Application.persistentDataPath + "/hvzkakao_dataScript.xml";

		return filePath;
	}

	/// <summary>
	/// Data.xml을 생성.
	/// </summary>
	private void CreateXml()
	{
		// Xml 문서를 선언.
		XmlDocument dataNameDoc = new XmlDocument();

		// Xml 기본 노드 설정.
		dataNameDoc.AppendChild(dataNameDoc.CreateXmlDeclaration("1.0", "utf-8", "yes"));

		// 노드 생성.
		XmlElement rootNode = dataNameDoc.CreateElement(string.Empty, "root", string.Empty);
        // The layout is root/GameOption with one child per setting. ReadXml and SetLogout's
        // ModifyXml call both address the path /root/GameOption.
        XmlElement GameOptionNode = (XmlElement)CreateNode(dataNameDoc, "GameOption", string.Empty);
		rootNode.AppendChild(GameOptionNode);

        // Flags are stored as 1 or 0, and ReadXml treats only 1 as true.
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "BGM", "1"));
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "FX", "1"));
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "VIB", "1"));
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "Condition", "0"));
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "NoticeDay1", "-1"));
        GameOptionNode.AppendChild(CreateNode(dataNameDoc, "NoticeDay2", "-1"));
		// Only the file is written here. The fields keep their initial values, which for
		// NoticeDay1, NoticeDay2, NickName, Password and bConditionPage match these defaults.
		GameOptionNode.AppendChild(CreateNode(dataNameDoc, "UniqueName", string.Empty));
		GameOptionNode.AppendChild(CreateNode(dataNameDoc, "Password", string.Empty));

		dataNameDoc.AppendChild(rootNode);

		// 파일 저장.
		dataNameDoc.Save(GetDataPath());
	}

	/// <summary>
	/// 노드를 생성.
	/// </summary>
	/// <param name="xmlDoc">Xml 문서</param>
	/// <param name="name">노드 이름</param>
	/// <param name="innerXml">노드 내용</param>
	/// <returns>Xml 문서에 담긴 노드정보</returns>
	private XmlNode CreateNode(XmlDocument xmlDoc, string name, string innerXml)
	{
		// The value is set through InnerXml, so it is parsed as markup: text containing < or &
		// would be read as XML rather than stored literally. An empty value gives an empty
		// element.
		XmlNode node = xmlDoc.CreateElement(string.Empty, name, string.Empty);
		node.InnerXml = innerXml;

		return node;
	}
	/// <summary>
	/// Data.xml을 읽기.
	/// </summary>
	private void ReadXml()
	{
		// Xml 문서 선언.
		XmlDocument dataNameXMLDoc = new XmlDocument();

		//  Xml 문서 로드
		dataNameXMLDoc.Load(GetDataPath());

		// 노드 리스트 선언
		XmlNodeList dataParentNodeList = dataNameXMLDoc.SelectNodes("/root/GameOption");
		
		// 노드 정보를 읽는다.
		foreach(XmlNode dataParentNode in dataParentNodeList)
		{
			// 문자열 노드 리스트를 선언한다.
			XmlNodeList dataStringNodeList = dataParentNode.ChildNodes;
			
			// The foreach casts each child to XmlElement, so all GameOption children must be
			// elements. Elements with unknown names are ignored.
			foreach(XmlElement ele in dataStringNodeList)
			{
				if (ele.Name == "BGM")
				{
					string strText = ele.InnerText;
					// int.Parse throws FormatException on empty or non-numeric text, which stops
					// reading the remaining elements.
					int num = int.Parse(strText);

                    if (num == 1)
                    {
						OptionManagerScript.BGM_Play = true;
                    }
                    else
                    {
						OptionManagerScript.BGM_Play = false;
                    }
				}
                else if (ele.Name == "FX")
                {
                    string strText = ele.InnerText;
                    int num = int.Parse(strText);

                    if (num == 1)
                    {
						OptionManagerScript.FX_Play = true;
                    }
                    else
                    {
						OptionManagerScript.FX_Play = false;
                    }
                }
                else if (ele.Name == "VIB")
                {
                    string strText = ele.InnerText;
                    int num = int.Parse(strText);

                    if (num == 1)
                    {
						OptionManagerScript.Vibration = true;
                    }
                    else
                    {
						OptionManagerScript.Vibration = false;
                    }
                }
                else if (ele.Name == "Condition")
                {
                    string strText = ele.InnerText;
                    int num = int.Parse(strText);

                    if (num == 1)
                    {
						bConditionPage = true;
                    }
                    else
                    {
						bConditionPage = false;
                    }
                }
                else if (ele.Name == "NoticeDay1")
                {
                    string strText = ele.InnerText;
                    int num = int.Parse(strText);

					NoticeDay1 = num;
                }
                else if (ele.Name == "NoticeDay2")
                {
                    string strText = ele.InnerText;
                    int num = int.Parse(strText);

					NoticeDay2 = num;
                }
                else if (ele.Name == "UniqueName")
                {
					// Text elements are copied as they are; an empty element gives an empty
					// string.
					NickName = ele.InnerText;
                }
                else if (ele.Name == "Password")
                {
					Password = ele.InnerText;
                }
            }
		}
	}
	/// <summary>
	/// xml을 변경
	/// </summary>
	/// <param name="ParentNode">XmlNodeList 경로</param>
	/// <param name="ChildNode">언더바 Name</param>
	/// <param name="nValue">변경할 수치 또는 InnerText</param>
	public void ModifyXml(string ParentNode, string ChildNode, int nValue)
	{
		// Xml 문서 선언.
		XmlDocument dataNameXMLDoc = new XmlDocument();

		//  Xml 문서 로드
		dataNameXMLDoc.Load(GetDataPath());

		// 노드 리스트 선언
        XmlNodeList dataParentNodeList = dataNameXMLDoc.SelectNodes(ParentNode);

		// 노드 정보를 읽는다.
		foreach(XmlNode dataParentNode in dataParentNodeList)
		{
			// 문자열 노드 리스트를 선언한다.
			XmlNodeList dataStringNodeList = dataParentNode.ChildNodes;
			
			// The whole file is reloaded and rewritten, and only the first child with the matching
			// name under each selected node is changed. If nothing matches, the file is saved
			// unchanged. The file must already exist, which Start ensures.
			foreach(XmlElement ele in dataStringNodeList)
			{
                if (ele.Name == ChildNode)
                {
					// Stored in decimal form, such as 0 for Condition in SetLogout, which ReadXml
					// reads back with int.Parse.
					ele.InnerText = nValue.ToString();
					break;
                }
			}
		}
		
		// 파일 저장.
		dataNameXMLDoc.Save(GetDataPath());
	}
	/// <summary>
	/// xml을 변경
	/// </summary>
	/// <param name="ParentNode">XmlNodeList 경로</param>
	/// <param name="ChildNode">언더바 Name</param>
	/// <param name="fValue">변경할 수치 또는 InnerText</param>
	public void ModifyXml(string ParentNode, string ChildNode, float fValue)
	{
		// Xml 문서 선언.
		XmlDocument dataNameXMLDoc = new XmlDocument();

		//  Xml 문서 로드
		dataNameXMLDoc.Load(GetDataPath());

		// 노드 리스트 선언
        XmlNodeList dataParentNodeList = dataNameXMLDoc.SelectNodes(ParentNode);

		// 노드 정보를 읽는다.
		foreach(XmlNode dataParentNode in dataParentNodeList)
		{
			// 문자열 노드 리스트를 선언한다.
			XmlNodeList dataStringNodeList = dataParentNode.ChildNodes;
			
			// Uses the same lookup and single-match rule as the int overload.
			foreach(XmlElement ele in dataStringNodeList)
			{
                if (ele.Name == ChildNode)
                {
					// float.ToString uses the current culture, so the decimal separator written to
					// the file depends on the device settings.
					ele.InnerText = fValue.ToString();
					break;
                }
			}
		}
		
		// 파일 저장.
		dataNameXMLDoc.Save(GetDataPath());
	}
	/// <summary>
	/// xml을 변경
	/// </summary>
	/// <param name="ParentNode">XmlNodeList 경로</param>
	/// <param name="ChildNode">언더바 Name</param>
	/// <param name="sValue">변경할 수치 또는 InnerText</param>
	public void ModifyXml(string ParentNode, string ChildNode, string sValue)
	{
		// Xml 문서 선언.
		XmlDocument dataNameXMLDoc = new XmlDocument();

		//  Xml 문서 로드
		dataNameXMLDoc.Load(GetDataPath());

		// 노드 리스트 선언
        XmlNodeList dataParentNodeList = dataNameXMLDoc.SelectNodes(ParentNode);

		// 노드 정보를 읽는다.
		foreach(XmlNode dataParentNode in dataParentNodeList)
		{
			// 문자열 노드 리스트를 선언한다.
			XmlNodeList dataStringNodeList = dataParentNode.ChildNodes;
			
			foreach(XmlElement ele in dataStringNodeList)
			{
                if (ele.Name == ChildNode)
                {
					// Set as InnerText, so the string is escaped and stored literally, unlike
					// CreateNode's InnerXml.
					ele.InnerText = sValue;
					break;
                }
			}
		}
		
		// 파일 저장.
		dataNameXMLDoc.Save(GetDataPath());
	}

	public void OpenPopupWindow()
	{
		if(MainSceneEventReason != SceneEventChangeReason.PopupEventScene)
		{
			PrevMainSceneEventReason = MainSceneEventReason;
		}

		OnActiveSceneEventChanged(SceneEventChangeReason.PopupEventScene);
	}

	private void PopupWindow(int nWindowID)
	{
	}

	private void EmptyPopupWindow(int nWindowID)
	{
	}

    /// <summary>
    /// Builds the path from the enum name, so start_bgm gives Sound/BGM/start_bgm. Resources.Load
    /// returns null if no clip is found there.
    /// </summary>
    private AudioClip SetMainBGMSoundClip(MainRootSoundNameList SelectClipName)
    {
        SoundClip = Resources.Load(strSoundPath + SelectClipName.ToString(), typeof(AudioClip)) as AudioClip;

        return SoundClip;
    }
	/// <summary>
	/// Hides only the tile plane and leaves the other view objects as they are.
	/// </summary>
	public void SetStartLoadingScene()
	{
		TilePlane.enabled = false;
	}
	/// <summary>
	/// Sets up the lobby view, the reverse of SetStartGame's view changes: skybox background,
	/// particles and lobby backdrop shown, tile plane and camera rotation turned off.
	/// </summary>
	public void SetMainScene()
	{
		CamAround.enabled = false;
		MainLobbyScenePrefab.SetActive(true);
		MainCamera.enabled = true;
		MainCamera.clearFlags = CameraClearFlags.Skybox;
		
		if(!MainParticlePrefab.activeSelf) {
			MainParticlePrefab.SetActive(true);
		}	
		
		TilePlane.enabled = false;
		LobbyBGQuad.enabled = true;
	}

	/// <summary>
	/// Stops playback; SetLogout calls it before returning to the loading scene.
	/// </summary>
	public void Release() {
		audioSource.Stop();
	}

	public void UpdateFadeOutBGM()
	{
		// Meant for per-frame calls. The volume drops by 0.3 per second of smoothDeltaTime, so
		// from 1.0 it reaches 0 after about 3.3 seconds and is then held at 0.
		float fDistance = audioSource.volume;
		fDistance -= 0.3f * Time.smoothDeltaTime;

		if(fDistance <= 0.0f) {
			fDistance = 0.0f;
		}		
		
		audioSource.volume = fDistance;
	}

	/// <summary>
	/// StopBGM and ResumeBGM change only the volume and leave the clip playing. ResumeBGM sets full
	/// volume without checking OptionManagerScript.BGM_Play.
	/// </summary>
	public void StopBGM() {
		audioSource.volume = 0.0f;
	}

	public void ResumeBGM() {
		audioSource.volume = 1.0f;
	}

	public void PlayBGM(int nThema)
	{
        // With BGM turned off the clip still starts, but at volume 0.
        if (OptionManagerScript.BGM_Play == true) {
            audioSource.volume = 1.0f;
        } else {
            audioSource.volume = 0.0f;
        }
		
		audioSource.loop = true;
        // nThema is an offset from zombie_bgm: 0 gives zombie_bgm, 1 mirra_bgm, 2
        // chineseZombie_bgm and 3 franken_bgm. Other values give an enum value with no name, whose
        // ToString is just the number.
        audioSource.clip = SetMainBGMSoundClip((MainRootSoundNameList)(nThema + (int)MainRootSoundNameList.zombie_bgm));
        audioSource.Play();
    }
    public void RushPlayBGM()
    {
        audioSource.loop = true;
        
        if(OptionManagerScript.BGM_Play == true)
        {
            audioSource.volume = 1.0f;
        }
        else
        {
            audioSource.volume = 0.0f;
        }
        // Plays rush2 on loop, muted when BGM is turned off.
        audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.rush2);
        audioSource.Play();
    }

	public void PlayGUIBGM()
	{
		// If no clip has been assigned yet, start_bgm is loaded and started.
		if(audioSource.clip == null) {
			audioSource.loop = true;

			if(OptionManagerScript.BGM_Play == true) {
				audioSource.volume = 1.0f;
			} else {
				audioSource.volume = 0.0f;
			}

			audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.start_bgm);
			audioSource.Play();
		} else {
			// A paused or stopped clip is resumed first, and a different clip is then replaced by
			// start_bgm. Comparing by name works because a loaded clip takes the asset's file
			// name.
			if(audioSource.isPlaying == false) {
				audioSource.Play();
			}

			if(audioSource.clip.name != "start_bgm") {
				audioSource.loop = true;

				if(OptionManagerScript.BGM_Play == true) {
					audioSource.volume = 1.0f;
				} else {
					audioSource.volume = 0.0f;
				}
				audioSource.clip = SetMainBGMSoundClip(MainRootSoundNameList.start_bgm);
				audioSource.Play();
			}
		}
	}
    
    /// <summary>
    /// Game, tutorial and guest starts share the same steps. Each resets the pattern count,
    /// releases client data, starts the matching mode in GameDataManager, hides the lobby, clears
    /// the camera to a solid color, shows the tile plane and then raises the scene event.
    /// </summary>
    public void SetStartGame()
    {
	    CurrentPatternCount = 0;
		ClientDataScript.StartGameRelease();
        GameDataManagerScript.SetStartGame();

		MainLobbyScenePrefab.SetActive(false);

		if(MainParticlePrefab.activeSelf) {
			MainParticlePrefab.SetActive(false);
		}
		
		MainCamera.enabled = true;
		MainCamera.clearFlags = CameraClearFlags.Color;
		TilePlane.enabled = true;
		LobbyBGQuad.enabled = false;

		// The event is raised before camera rotation is enabled, so handlers run while CamAround
		// is still in its earlier state.
		OnActiveSceneEventChanged(SceneEventChangeReason.MainGameLoadingScene);
        CamAround.enabled = true;
    }

    public void SetTutorialGame()
    {
	    CurrentPatternCount = 0;
		ClientDataScript.StartGameRelease();
        GameDataManagerScript.SetStartTutorial();

		MainLobbyScenePrefab.SetActive(false);

		if(MainParticlePrefab.activeSelf) {
			MainParticlePrefab.SetActive(false);
		}
		
		MainCamera.enabled = true;
		MainCamera.clearFlags = CameraClearFlags.Color;
		TilePlane.enabled = true;
		LobbyBGQuad.enabled = false;
		
		OnActiveSceneEventChanged(SceneEventChangeReason.TutorialScene);
        CamAround.enabled = true;
    }

	/// <summary>
	/// Unlike the game and tutorial starts, this one leaves CamAround unchanged.
	/// </summary>
	public void SetGuestGame()
	{
        CurrentPatternCount = 0;
        ClientDataScript.StartGameRelease();
        GameDataManagerScript.SetStartGuest();

        MainLobbyScenePrefab.SetActive(false);

        if (MainParticlePrefab.activeSelf)
        {
            MainParticlePrefab.SetActive(false);
        }

        MainCamera.enabled = true;
        MainCamera.clearFlags = CameraClearFlags.Color;
        TilePlane.enabled = true;
        LobbyBGQuad.enabled = false;

		OnActiveSceneEventChanged(SceneEventChangeReason.GuestGameScene);
	}

	public void SetLogout()
	{
		Release();
		// The week's ranking is the logged-out user's: the next login reads its own.
		ScoreTableScript.Release();
		bLogout = true;
        bConditionPage = false;
        // Clears the saved Condition flag as well as the field, so the next launch's ReadXml also
        // reads 0.
        ModifyXml("/root/GameOption", "Condition", 0);
        // Resets the loading state machine, so the next pass through ConnectDatabaseScene starts
        // from the current-time request.
        ConnectEventReason = MainRoot.ConnectDatabaseEventChangeReason.None;
		OnActiveSceneEventChanged(MainRoot.SceneEventChangeReason.StartLoadingScene);
	}

	/// <summary>
	/// Exposes the random key as read-only.
	/// </summary>
	public int KeyCode
	{
		get
		{
			return nKeyCode;
		}
	}

	[HideInInspector]
	public int CurrentPatternCount
	{
		get
		{
			// Example: with key 5, a count of 3 is stored as 3 ^ 5 = 6, and reading gives 6 ^ 5 =
			// 3. The stored field holds the plain count only when the key is 0.
			int indecrypt = nCurrentPatternCount ^ nKeyCode;
			return indecrypt;
		}
		set
		{
			nCurrentPatternCount = value ^ nKeyCode;
		}
	}

    /// <summary>
    /// Counts one cleared pattern. When the count reaches
    /// LevelDesign[CurrentLevel].MaxPatternCount, it resets to 0, the level advances and the method
    /// returns true; otherwise it returns false. With MaxPatternCount 3, calls return false, false,
    /// then true. At the last level the level stays at LevelDesign.Length - 1 and the count keeps
    /// cycling.
    /// </summary>
    public bool PatternClear()
    {
        CurrentPatternCount++;
        Debug.Log("Pattern: " + LevelDesign[ClientDataScript.CurrentLevel].MaxPatternCount);
        Debug.Log("CurrentPatternCount: " + CurrentPatternCount);
        if(LevelDesign[ClientDataScript.CurrentLevel].MaxPatternCount <= CurrentPatternCount)
        {
            CurrentPatternCount = 0;
            ClientDataScript.CurrentLevel++;

            if(ClientDataScript.CurrentLevel >= LevelDesign.Length)
            {
                ClientDataScript.CurrentLevel = LevelDesign.Length-1;
            }
            return true;
        }
        return false;
    }

    public void StartRushComplete()
    {
        CurrentPatternCount = 0;
        // Jumps to level index 7, clamped to the last entry; with five LevelDesign entries the
        // level becomes 4.
        ClientDataScript.CurrentLevel = 7;
        if(ClientDataScript.CurrentLevel >= LevelDesign.Length)
        {
            ClientDataScript.CurrentLevel = LevelDesign.Length - 1;
        }
    }
	
	public delegate void MainGameEventHandler(object sender, MainGameEventChangeReason reason);
	public event MainGameEventHandler ActiveMainGameEventChanged;
	/// <summary>
	/// The reason is stored before the event is raised, so handlers reading MainGameEventReason see
	/// the new value. With no subscribers, only the field changes.
	/// </summary>
	public void OnActiveMainGameEventChanged(MainGameEventChangeReason reason)
	{
		MainGameEventReason = reason;

		if (ActiveMainGameEventChanged != null)
		{
			ActiveMainGameEventChanged(this, reason);			
		}
	}
	public enum MainGameEventChangeReason
	{
		None = 0,
		StartWait,
		StartGame,
		StartTutorialGame,
		LeadGameWait,
		Success,
		LoadingGame,
		Fail,
		EndGame,
		Failed,
		GameOver,
		Wait,
		Quit,
		Start,
		MainBattle,
		TimeOut
	}

    /// <summary>
    /// Done matches no branch in Update and is the idle state between requests; FriendUserInfo has
    /// no branch either.
    /// </summary>
    public enum ConnectDatabaseEventChangeReason
    {
        None = 0,
        CurrentTime,
        SelectedUser,
        FriendUserInfo,
        FriendUserInfoSuccess,
        CreateUser,
        DeleteUser,
        GetGameDatabase,
        GetUserDatabase,
        GetUserCharacDatabase,
        GetUserItemDatabase,
        GetUserWeaponDatabase,
        GetUserMaterialDatabase,
        GetUserGameRecordDatabase,
		GetScoreDatabase,
        GetFriendMessage,
        EndLoading,
        Done,
        Success
    }

	public delegate void SceneEventHandler(object sender, SceneEventChangeReason reason);
	public event SceneEventHandler ActiveSceneEventChanged;
	/// <summary>
	/// Each scene change made by this class goes through here, recording the previous scene before
	/// raising ActiveSceneEventChanged.
	/// </summary>
	public void OnActiveSceneEventChanged(SceneEventChangeReason reason)
	{
		PrevMainSceneEventReason = MainSceneEventReason;
		MainSceneEventReason = reason;

		if (ActiveSceneEventChanged != null)
		{
			ActiveSceneEventChanged(this, reason);			
		}
	}
	/// <summary>
	/// Value order matters: Update's Escape check relies on None through MainSelectScene being the
	/// first four values.
	/// </summary>
	public enum SceneEventChangeReason
	{
		None = 0,
		StartLoadingScene,
		ConnectDatabaseScene,
		MainSelectScene,
		MainGameLoadingScene,
		MainGameScene,
		TutorialScene,
		GuestGameScene,
        MenuScene,
		LeadGameScene,
        SuccessScene,
        PopupEventScene,
        DownloadData,
        RegularCheckFilesDownload
    };
}
