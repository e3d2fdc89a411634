/*
 * Main menu: shows gold, win and loss counts and the player's name, and renders a spinning 3D
 * model of the selected top inside a UI graph. The static Instance, set in the constructor, lets
 * ShopPanel rebuild that model through OnCreatePlayer when the selection changes. The start button
 * saves the edited name, enters the game and switches to the game UI.
 */
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 主界面
/// </summary>
public class MainPanel : BasePanel
{
    public static MainPanel Instance;
    private GGraph holder;
    private GoWrapper wrapper;
    private GButton btn_gold;
    private GButton btn_chengji;
    private GTextField txt_name;

    public MainPanel(string packageName, UIPanelType uiPanelType, UIManager uiManager)
        : base(packageName, uiPanelType, uiManager)
    {
        // The last constructed panel is the one kept; ShopPanel calls through it, so the main
        // panel must exist before the shop changes the selection.
        Instance = this;
    }
    protected override void OnInitPanel()
    {
        btn_gold = this.contentPane.GetChild("btn_gold").asButton;
        btn_chengji = this.contentPane.GetChild("btn_chengji").asButton;
        txt_name = this.contentPane.GetChild("txt_name").asTextField;
        holder = this.contentPane.GetChild("model").asGraph;
        if (wrapper == null)
            wrapper = new GoWrapper();

        //设置
        this.contentPane.GetChild("btn_set").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.SetPanel);
            AdsManager.Instance.UI_ShowBanner();
        });
        //商店
        this.contentPane.GetChild("btn_shop").onClick.Add(() =>
        {
            ToOtherPanel(UIPanelType.ShopPanel);
            AdsManager.Instance.UI_ShowBanner();
        });
        //开始
        this.contentPane.GetChild("btn_start").onClick.Add(() =>
        {
            PlayerPrefs.SetString(DataEvents.Player_Name, txt_name.text);
            PlayerController.GetInstance().OnEnterGame();
            GameManager.Instance.currentUiManager.GameUIManager();
            AdsManager.Instance.UI_ShowBanner();
        });
    }


    public void OnRefreshData()
    {
        this.btn_gold.title = DataManager.GetChangeGold(0).ToString();
        this.btn_chengji.GetChild("txt_success").text = "[color=#97f02e]胜利[/color] "+ PlayerPrefs.GetInt(DataEvents.SuccessNumber);
        this.btn_chengji.GetChild("txt_failed").text = "[color=#ff6407]失败[/color] " + PlayerPrefs.GetInt(DataEvents.Failednumber);
    }

    protected override void OnShown()
    {
        txt_name.text = PlayerPrefs.GetString(DataEvents.Player_Name);
        CameraManager.GetInstance().OnMoveGameToAction();
        Debug.Log(PlayerPrefs.GetInt(DataEvents.TuoLuoShopId_ + 2)+"  select=================id=="+ GameManager.Instance.selectTuoLuoId);
        OnCreatePlayer(GameManager.Instance.selectTuoLuoId);
        OnRefreshData();

        Debug.Log("game------=" + Time.time);
    }

    public void OnCreatePlayer(int _tuoluoId)
    {
        // Throws for an id missing from the loaded table; the prefab path is "NewPrefabs/tuoluo"
        // followed by the ID.
        TuoLuoBase _tuoLuoBase = DataManager.cfg_tuoluobase_list[_tuoluoId];
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("NewPrefabs/tuoluo"+ _tuoLuoBase.ID));
        // An empty parent carries the tilt, position and spin, so AutoRotate turns the parent
        // about its own y axis at 200 degrees per second while the model keeps its local
        // placement.
        GameObject so = new GameObject();
        go.transform.SetParent(so.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one * 1500;
        // Destroys the previous parent before the wrapper takes the new one, so repeated calls
        // don't leave old models in the scene.
        if (wrapper.wrapTarget)
            GameObject.Destroy(wrapper.wrapTarget);

        so.transform.localEulerAngles = new Vector3(-35, 0, 0);
        so.transform.localPosition = new Vector3(0, 0, 600);
        so.AddComponent<AutoRotate>().y = 200;
        wrapper.wrapTarget = so;
        holder.SetNativeObject(wrapper);
    }

    protected override void OnUpdate()
    {

        // Pressing U opens the invite panel directly from the main menu.
        if (Input.GetKeyDown(KeyCode.U))
        {
            ToOtherPanel(UIPanelType.UpnumPanel);
        }

    }
}
