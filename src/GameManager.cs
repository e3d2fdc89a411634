/*
 * Singleton that is kept across scene loads. It holds the UI manager, the audio manager, the
 * selected top id and the last match outcome. Awake loads the shared FairyGUI packages and sets a
 * 1080x1920 reference resolution and a button sound. It then builds the main-menu panels and
 * starts background music when neither manager was assigned.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Serialization;

public class GameManager : MonoBehaviour
{
    private static GameManager _instance;
    [HideInInspector]
    public bool isInGame = false;
    public UIManager currentUiManager;
    [FormerlySerializedAs("_audioSourceManager")]
    public AudioSourceManager audioSourceManager;
    public AudioSource audioSource;
    //游戏音频资源
    public AudioClip[] AudioClips;

    //选择的陀螺Id
    public int selectTuoLuoId = 0;

    //0为失败 1为成功
    public int success_failed = 0;

    public static GameManager Instance {
        get { return _instance; }
        set { _instance = value; }
    }


    void Awake()
    {
        // The first instance becomes the shared one and is kept across loads. Any later copy
        // destroys its own GameObject.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            //销毁重复的实例
            Destroy(gameObject);
        }

       
        selectTuoLuoId = PlayerPrefs.GetInt(DataEvents.SelectTuoLuoId);

        FairyGUI.UIPackage.AddPackage("UI/Res_Common");
        FairyGUI.UIPackage.AddPackage("UI/AudioClips");
        FairyGUI.GRoot.inst.SetContentScaleFactor(1080, 1920, FairyGUI.UIContentScaler.ScreenMatchMode.MatchWidthOrHeight);
        FairyGUI.UIConfig.buttonSound = (FairyGUI.NAudioClip)FairyGUI.UIPackage.GetItemAssetByURL("ui://AudioClips/Button");
        FairyGUI.Stage.inst.soundVolume =0.3f;

        if (currentUiManager == null)
        {
            currentUiManager = new UIManager();
            // Registers the menu panels and shows either the first-run panel or the main panel.
            currentUiManager.MainUIManager();
        }

        if (audioSourceManager == null)
        {
            audioSource = GetComponent<AudioSource>();
            audioSourceManager = new AudioSourceManager(this);
            audioSourceManager.ChangeBGM(0, 100);
           
        }

    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.G))
        {
            // Debug shortcut: pressing G calls GetChangeGold with 10000.
            DataManager.GetChangeGold(10000);
        }
    }
}
