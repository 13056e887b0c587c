/*
 * On-screen debug console. Start registers HandleLog with the engine's log callback, and each
 * message and its stack trace are filed into a normal, warning or error list capped near 400
 * entries. OnGUI draws a corner toggle and, while showlog is set, a window with five tabs: three
 * list views with clear and font-size controls, a tab that wipes PlayerPrefs, and a tab of SDK
 * test buttons. Every size derives from height, which SetSizeRef sets to 5% of the width, so
 * SetSizeRef needs the GUIStyle objects to exist first.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;

// 输出日志处理类
public class OutLog : MonoBehaviour {	
	//日志打印列表
	static List<string> normal = new List<string>();
	static List<string> warning = new List<string>();
	static List<string> error = new List<string>();
	/// <summary>
	/// Every raw message received by HandleLog is appended here, capped like the lists above.
	/// </summary>
	static List<string> mWriteTxt = new List<string>();
	//自定义服务器地址
	public static string customLevel = string.Empty;

	public static int selectServer = 0; //选中的服务器
	public static int selectHero = 0;//选中的英雄

	private string[] selectGrid = new string[]{"Normal","Warning","Error","Config","OneSDK"};
	private string[] selectServerGrid = new string[]{"Official","Internal","Test","Custom"};
	GUIContent[] selectHeroGrid;
	// 窗口的大小
	private Rect windowRect = new Rect(20,20,120,50);
	private Vector2 scrollPos = Vector2.zero;
	private static string customLoginUrl = "Login URL";
	private static string customAPIUrl = "API URL";
	//log文件保存路径
	private string outpath;
	private GUIStyle style;
	private GUIStyle contentStyle;
	private GUIStyle styleBar;
	//显示开关
	public static bool showlog = false;

	//屏幕的宽和高	
	float height;
	float winWidth;
	float winHeight;
	//最大列表数量
	const int maxAmount = 400;
	//点击次数
	static int clickAmount = 0;

	public static OutLog instance;	
	
	// Use this for initialization
	void Start () 
    {
		instance = this;

		// Start resets the switch, so the console starts hidden and the tap count starts from
		// zero.
		showlog = false;
		clickAmount = 0;

		style = new GUIStyle ();
		style.fontSize = 32;
		contentStyle = new GUIStyle ();
		contentStyle.imagePosition = ImagePosition.ImageAbove;
		contentStyle.margin = new RectOffset (5, 5, 5, 5);
		contentStyle.normal.textColor = Color.white;
		// height is still zero here, so these two values stay zero until SetSizeRef overwrites
		// them below.
		contentStyle.fixedWidth = (int)(height * 5);
		contentStyle.fontSize = (int)(height * 0.5f);
		styleBar = new GUIStyle ();
		
        // On Android the first sizing uses the display's current resolution, but the last call in
        // Start uses Screen.width and Screen.height, so those values are what remain.
        if( Application.platform == RuntimePlatform.Android )
		{
			SetSizeRef( Screen.currentResolution.width , Screen.currentResolution.height );
		}
		else
		{
			SetSizeRef( Screen.width , Screen.height );
		}

		// Registering before LogNormal is what lets the start message land in the normal list.
		Application.RegisterLogCallback(HandleLog);
		LogNormal ("Begin to collect log:" + windowRect );

		SetSizeRef( Screen.width , Screen.height );
	}

    public void SetSizeRef(int _width , int _height)
	{

		LogNormal ("====>>SetSizeRef:" + _width + " - "+ _height  );
		// For a 1080 by 1920 screen height is 54, the window is 864 by 1536 placed at 108, 192,
		// and list text is 54 points until the slider changes it.
		height = _width * 0.05f;
		winWidth = _width * 0.8f;
		winHeight = _height * 0.8f;
		
		//窗体的rect
		windowRect = new Rect (_width*0.1f,_height*0.1f, winWidth, winHeight);
        styleBar.fixedHeight = height;

        //style
        style.fontSize = (int)height;
		contentStyle.fontSize = (int)(height * 0.5f);
		contentStyle.fixedWidth = (int)(height * 5);
	}
	
	// Update is called once per frame
	void Update () 
    {
    }
    // 点击次数
    public static void OnClickSwitch()
    {
        // Taps count only while the console is hidden; the tenth one shows it.
        if (!showlog)
        {
            clickAmount++;
            if (clickAmount >= 10)
            {
                showlog = true;
            }
        }
    }

    /// <summary>
    /// =======================================================================
    ///                              日志
    /// =======================================================================
    /// </summary>
    /// 
    void HandleLog(string logString, string stackTrace, LogType type)
    {
        // The check runs before the add, so the list grows to 401 entries and then holds there;
        // Log caps each type list the same way.
        if (mWriteTxt.Count > maxAmount)
        {
            mWriteTxt.RemoveAt(0);
        }
        mWriteTxt.Add(logString);
        // Message and stack trace are filed as two separate entries in the same list.
        Log(type, logString); Log(type, stackTrace);
    }

    void Log(LogType _type , params object[] objs)
    {
		
		// Only Log, Warning, Error and Exception have a list; any other type, such as Assert, is
		// dropped here.
		List<string> list = GetTargetList(_type);
		if( list == null )
		{
			return ;
		}
		
        string text = string.Empty;

        // Joins the arguments with ", "; HandleLog passes one string at a time, so the text is
        // that string unchanged.
        for (int i = 0; i < objs.Length; i++)
        {
            if (i == 0)
                text += objs[i].ToString();
            else
                text += ", " + objs[i].ToString();
        }
		
		// 输出到c#  注意:一定要判断
		if (Application.isPlaying)  
        {
            // Entries are kept only in play mode.
            if (list.Count > maxAmount)
            {
                list.RemoveAt(0);
            }

            list.Add(text);
        }
    }
	
    /// <summary>
    /// =======================================================================
    ///                           GUI显示
    /// =======================================================================
    /// </summary>
    void OnGUI()
    {
        // The toggle is drawn on every GUI pass, even while the window is hidden, as a square of
        // side height in the top-left corner.
        if (GUI.Button(new Rect(0, 0, height, height), showlog ? "X" : "O"))
        {
            showlog = !showlog;
        }
        if (!showlog) return;
		
		// These sizes are set on the shared GUI skin, so other OnGUI code using the same skin sees
		// them too.
		GUI.skin.horizontalSlider.margin = new RectOffset(0, 0, (int)(height * 0.2f) , (int)(height * 0.2f)); 
		GUI.skin.horizontalSlider.fixedHeight = height*0.5f; 
        GUI.skin.horizontalSliderThumb.fixedWidth = height; 
		GUI.skin.horizontalSliderThumb.fixedHeight = height; 
		GUI.skin.horizontalSliderThumb.stretchHeight = true;


        //开始窗体
        windowRect = GUI.Window(0, windowRect, DoMyWindow, "View Log");
    }

    void DoMyWindow(int windowID)
    {
		GUI.skin.GetStyle("Button").fontSize = (int)(height * 0.5f);
		GUI.skin.GetStyle("Label").fontSize = (int)(height * 0.5f);        

		GUILayout.BeginVertical();

		// selectType indexes selectGrid: 0 to 2 are the Normal, Warning and Error lists, 3 the
		// local-data tab and 4 the SDK tab.
		selectType = GUILayout.SelectionGrid( selectType , selectGrid , selectGrid.Length , GUILayout.Height( height ) );

        if(selectType <= 2)
        {        
            // GetLogType also sets the label color to white, yellow or red for the chosen list, so
            // it must run before the labels are drawn.
            List<string> list = GetTargetList( this.GetLogType( selectType ) );
		
			if (list != null)
			{
				GUILayout.Space(height*0.5f);

                GUILayout.BeginHorizontal();
				
				if(GUILayout.Button("Clear", GUILayout.Width( height * 2 ) , GUILayout.Height( height )))
				{   
					// Clear empties the static list itself, so those entries are gone from the
					// console.
					list.Clear();
				}

				GUILayout.Space(height);
				if(Application.platform == RuntimePlatform.Android)
				{
					// Resize 按钮
					if(GUILayout.Button("Resize",  GUILayout.Width( height * 2 ) , GUILayout.Height( height )))
					{	
						// Resize re-reads the display's resolution, replacing the Screen-based
						// size that Start applied last.
						SetSizeRef( Screen.currentResolution.width , Screen.currentResolution.height );
					}
					GUILayout.Space(height);
				}
				

				float fontSize = style.fontSize;
				GUILayout.Label("Font Size:");
				// The slider runs from 12 to 48; its value is truncated into style.fontSize, which
				// the next SetSizeRef call overwrites with height.
				fontSize = GUILayout.HorizontalSlider(fontSize, 12f, 48f, GUILayout.Width(Screen.width * 0.2f) , GUILayout.Height( height ) ); 			
				style.fontSize = (int)fontSize;

				GUILayout.FlexibleSpace();
				GUILayout.EndHorizontal();
				
				GUILayout.Space(height*0.5f);

				scrollPos = GUILayout.BeginScrollView(scrollPos,false,true);
                
				if( ( list != null || list.Count > 0 ) )
				{
                    for (int i = 0, imax = list.Count; i < imax; ++i)
                    {
                        GUILayout.Label(list[i], style);
                    }
				}
				
				GUILayout.EndScrollView();
			}

        }
        else if( selectType == 3)
        {   
            GUILayout.Space(height);
            GUILayout.BeginVertical();            
                        
            if (GUILayout.Button("Clear All Local Data", GUILayout.Height( height )))
            {
                // Deletes every PlayerPrefs key, with no confirmation.
                PlayerPrefs.DeleteAll();
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();         
        }
        else if( selectType == 4)
        {
            GUILayout.Space(height);
            GUILayout.BeginVertical();
            GUILayout.Space(height);
            GUILayout.BeginHorizontal();

            // Each button calls one static method of the SDK class directly; no result is checked
            // here.
            if (GUILayout.Button("LoadVideo", GUILayout.Width( height * 2 ) , GUILayout.Height( height )))
            {
                BaiduGameSDK.getVideoView();
            }
            GUILayout.Space(height);
            if (GUILayout.Button("ADIntersticial", GUILayout.Width( height * 2 ) , GUILayout.Height( height )))
            {
                BaiduGameSDK.getBlockView();
            }
            GUILayout.Space(height);
            if (GUILayout.Button("ADVideo", GUILayout.Width( height * 2 ) , GUILayout.Height( height )))
            {
                BaiduGameSDK.showVideoView();
            }

            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.Space(height);
            GUILayout.EndVertical();
        }

       
        GUILayout.FlexibleSpace();		
		GUILayout.Space(height);
		GUILayout.BeginHorizontal();
        GUILayout.FlexibleSpace();
		if(GUILayout.Button("Close" , GUILayout.Height( height )))
        {            
            // Resetting clickAmount means OnClickSwitch needs ten new taps to reopen the console.
            showlog = false;
            clickAmount = 0;
        }
        GUILayout.Space(10);
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
		GUILayout.EndVertical();

	}
	
	/// <summary>
	/// Maps a tab index to a log type and sets the list text color as a side effect; any index
	/// above 2 yields Assert, which has no list.
	/// </summary>
	private LogType GetLogType(int _value)
	{
		if(_value == 0)
		{			
			style.normal.textColor = Color.white;
			return LogType.Log;
		}
		else if(_value == 1)
		{
			style.normal.textColor = Color.yellow;
			return LogType.Warning;
		}
		else if(_value == 2)
		{
			style.normal.textColor = Color.red;
			return LogType.Error;
		}
		return LogType.Assert;
	}
	
	/// <summary>
	/// Exception messages share the error list with Error.
	/// </summary>
	private List<string> GetTargetList(LogType _type)
	{
		if(_type == LogType.Log)
		{
			return normal;
		}
		else if(_type == LogType.Warning)
		{
			return warning;
		}
		else if(_type == LogType.Error || _type == LogType.Exception )
		{
			return error;
		}	
		return null;
	}
	
	private int selectType;

	/// <summary>
	/// Both helpers log through the engine, so once Start has registered HandleLog their messages
	/// reach the lists.
	/// </summary>
	public static void LogNormal(string _log)
	{
		Debug.Log(_log);
	}

	public static void LogError(string _log)
	{
		Debug.LogError(_log);
	}
}
