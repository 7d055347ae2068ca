using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class WorldTests
{
    [Fact]
    public void UnlockingPlaysTheBgmTheCoinSoundAndItsEffects()
    {
        TestGame.Start();
        var bgm = Sources("Bgm").Single();
        Assert.True(bgm.isPlaying && bgm.loop);
        Assert.Equal(0.25f, bgm.volume);
        var unlock = TestGame.Find("UnlockTriggers/UnlockBBQ");
        var bbq = TestGame.Find("BBQ");
        TestGame.Stand(unlock, 2, () => bbq.gameObject.activeSelf);
        Assert.True(Sources("PayCoin").Single().isPlaying);
        Assert.Contains(Clones("CoinCast"), c => c.activeSelf && c.transform.position == unlock.position);
        Assert.Contains(Clones("Unlock"), s => s.activeSelf && s.transform.parent == bbq && s.transform.position == bbq.position);
        TestGame.Run(1.1f);
        Assert.DoesNotContain(Clones("CoinCast").Concat(Clones("Unlock")), c => c.activeInHierarchy);
    }

    [Fact]
    public void ASoundStillPlayingIsNotRestartedAndAnUnknownIdIsLogged()
    {
        TestGame.Start();
        AudioMgr.instance.PlaySound(SfxType.Pick);
        TestGame.Run(0.6f);
        AudioMgr.instance.PlaySound(SfxType.Pick);
        TestGame.Run(0.6f);
        var pick = Sources("Pick").Single();
        Assert.False(pick.isPlaying);
        AudioMgr.instance.PlaySound(SfxType.Pick);
        Assert.True(pick.isPlaying);
        AudioMgr.instance.PlaySound(99);
        Assert.Contains("Error: 不存在id[99]的数据", TestGame.Log);
    }

    [Fact]
    public void WordTipsShowWhileThePlayerStandsInTipsTriggersAndFollowTheirTarget()
    {
        TestGame.Start();
        var sign = Scene.Child(null, "Sign").AddComponent<TipsTrigger>();
        Set(sign, "m_Tips", "Hello");
        sign.SendMessage("OnTriggerEnter", Scene.Child(null, "Cat", typeof(BoxCollider)).GetComponent<Collider>());
        Assert.Null(Object.FindObjectOfType<WUGUIWordTips>());
        sign.SendMessage("OnTriggerEnter", Scene.PlayerCollider);
        TestGame.Run(0.1f);
        var tips = Object.FindObjectOfType<WUGUIWordTips>();
        Assert.Equal("Hello", tips.text.content);
        var at = tips.transform.position;
        sign.transform.position = new Vector3(3, 0, 0);
        TestGame.Run(0.1f);
        Assert.True(tips.transform.position.x > at.x);
        sign.SendMessage("OnTriggerExit", Scene.PlayerCollider);
        Assert.False(tips.gameObject.activeSelf);

        // each unlock and upgrade trigger shows its tip while the player stands in its tips zone
        TestGame.SetCoins(20);
        TestGame.Unlock("UnlockBBQ", "UnlockTable1");
        foreach (var trigger in new[] { "UnlockTriggers/UnlockWorker", "UpgradeBBQ", "UpgradePlayer", "NextLevel" }.Select(TestGame.Find))
        {
            trigger.Find("Tips").SendMessage("OnTriggerEnter", Scene.PlayerCollider);
            TestGame.Run(0.1f);
            Assert.Equal("fku", WordTips().Single(t => t.target == trigger).text.content);
            trigger.Find("Tips").SendMessage("OnTriggerExit", Scene.PlayerCollider);
            Assert.DoesNotContain(WordTips(), t => t.target == trigger);
        }
    }

    [Fact]
    public void AnOrderShowsOverItsTableTheCustomersBubbleFollowsHimAndTipsRecycleAfterTheirDelay()
    {
        TestGame.Start();
        var table = TestGame.Find("DiningTable1");
        TestGame.Stand(TestGame.Find("UnlockTriggers/UnlockBBQ"), 2, () => TestGame.Find("BBQ").gameObject.activeSelf);
        TestGame.Stand(TestGame.Find("UnlockTriggers/UnlockTable1"), 2, () => table.gameObject.activeSelf);
        var customer = Object.FindObjectOfType<ActorCustomer>();
        TestGame.RunUntil(() => Object.FindObjectOfType<WUGUIFoodOrder>() != null, 10);
        TestGame.Run(0.1f);
        var order = Object.FindObjectOfType<WUGUIFoodOrder>();
        Assert.Equal(table.Find("UIRoot"), order.target);
        var rest = new List<ItemCountInfo>();
        FoodOrderMgr.instance.GetFoodOrders().Single().GetRestOrder(rest);
        Assert.NotEmpty(rest);
        Assert.Equal(rest.Select(r => r.itemNum.ToString()), order.GetComponentsInChildren<WUGUIFoodOrderItem>().Select(i => i.text.text));
        var bubble = WordTips().Single(b => b.target == customer.transform);
        Assert.Equal("老板,上菜上菜!", bubble.text.content);
        var at = bubble.transform.position;
        customer.transform.position += new Vector3(3, 0, 0);
        TestGame.Run(0.1f);
        Assert.True(bubble.transform.position.x > at.x);
        var reward = WUGUIRewardTipsMgr.instance.Create(TestGame.Player.transform, 5, 12);
        Assert.Equal("12", reward.text.text);
        TestGame.Run(1.1f);
        Assert.False(reward.gameObject.activeSelf);
        Assert.True(bubble.gameObject.activeSelf);
        TestGame.Run(2);
        Assert.False(bubble.gameObject.activeSelf);
        Assert.True(order.gameObject.activeSelf);
    }

    [Fact]
    public void InAssetBundleModeLoadAsyncOpensTheBundleAndItsDependencyOnceThenUsesTheCache()
    {
        TestGame.Start();
        var dir = Application.streamingAssetsPath;
        Write(dir, "StreamingAssets/AssetBundleManifest", "{\"ui\":[\"common\"]}");
        Write(dir, "ui/hello", "Hello");
        Write(dir, "common/font", "Font");
        Write(dir, "Resource2AssetBundleInfo.txt", "{\"resAssetPaths\":[\"UI/Hello\",\"UI/Font\"],\"abAssetInfos\":[" +
            "{\"assetbundleName\":\"ui\",\"assetName\":\"hello\"},{\"assetbundleName\":\"common\",\"assetName\":\"font\"}]}");
        var config = ScriptableObject.CreateInstance<ResourcesConfig>();
        config.loadMode = LoadMode.AssetBundle;
        Resources.Register("Build_Res/Configs/ResourcesConfig", config);
        new GameObject("Loader").AddComponent<AssetBundleTest>();
        TestGame.Run(TestGame.Frame);
        string text = null;
        ResourcesMgr.LoadAsync<TextAsset>("UI/Hello", t => text = t.text);
        Assert.Equal("Hello", text);
        Directory.Delete(dir, true);
        ResourcesMgr.LoadAsync<TextAsset>("UI/Hello", t => text = t.text + " again");
        Assert.Equal("Hello again", text);
        ResourcesMgr.LoadAsync<TextAsset>("UI/Font", t => text = t.text);
        Assert.Equal("Font", text);
        ResourcesMgr.LoadAsync<TextAsset>("UI/Missing", t => text = null);
        Assert.Contains("Error: res2ab映射表中不存在res路径[UI/Missing]", TestGame.Log);
    }

    [Fact]
    public void AWareHouseHandsItsItemsToThePlayerStandingInIt()
    {
        TestGame.Start();
        var house = Scene.Child(null, "WareHouse").AddComponent<WareHouse>();
        house.pile = new GameItemPile { piles = new[] { house.transform } };
        house.Initialize();
        float start = Time.time;
        for (int i = 0; i < 3; i++) house.pile.JoinNoAnimation(GameItemMgr.instance.GenItem(4));
        TestGame.Stand(house, 2, () => house.pile.currentNum == 0);
        Assert.Equal(3, TestGame.Player.GetSpecifyFoodCount(4));
        Assert.InRange(Time.time - start, 0.9f, 1.3f);
    }

    [Fact]
    public void ASpawnerPlacesItsActorAndTheTurnersFaceTheirWay()
    {
        TestGame.Start();
        var spawner = Scene.Child(null, "Spawner").AddComponent<ActorSpawner>();
        spawner.actorId = 2001;
        (spawner.transform.position, spawner.transform.rotation) = (new Vector3(5, 0, 5), Quaternion.Euler(0, 90, 0));
        TestGame.Run(TestGame.Frame);
        var customer = Object.FindObjectOfType<ActorCustomer>();
        Assert.Equal(spawner.transform.position, customer.transform.position);
        Assert.Equal(spawner.transform.rotation, customer.transform.rotation);

        var board = Scene.Child(customer.transform, "Board").AddComponent<BillBoard>();
        board.euler = new Vector3(50, 0, 0);
        TestGame.Run(TestGame.Frame);
        Assert.True(Quaternion.Angle(Quaternion.Euler(50, 0, 0), board.transform.rotation) < 0.1f);
    }

    [Fact]
    public void TheTransitionPlaysItsShowAndHideClipsAndHidesItselfWhenLeftOpen()
    {
        TestGame.Start();
        var go = new GameObject("Transition", typeof(Animation));
        go.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "In");
        go.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "Out");
        go.AddComponent<GUITransition>();
        Assert.False(go.activeSelf);
        bool shown = false;
        GUITransition.showWnd(() => shown = true);
        Assert.True(go.activeSelf && !shown);
        TestGame.Run(0.6f);
        Assert.True(shown);
        GUITransition.hideWnd();
        TestGame.Run(0.3f);
        Assert.True(go.activeSelf);
        TestGame.Run(0.3f);
        Assert.False(go.activeSelf);
        GUITransition.showWnd();
        TestGame.Run(6);
        Assert.False(go.activeSelf);
        Assert.Contains(TestGame.Log, l => l.StartsWith("Error: 过渡时间过长"));

        // with its show clip alone, the transition hides at once
        var one = new GameObject("OneClip", typeof(Animation));
        one.GetComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "In");
        one.AddComponent<GUITransition>();
        bool hidden = false;
        GUITransition.showWnd();
        TestGame.Run(0.6f);
        GUITransition.hideWnd(() => hidden = true);
        Assert.True(hidden && !one.activeSelf);
    }

    [Fact]
    public void SlidersFillTheirBarAndAnimateThroughWholeLoops()
    {
        TestGame.Start();
        var bar = Ui(null, "Bar");
        bar.sizeDelta = new Vector2(300, 20);
        var fill = Ui(bar, "Fill");
        var slider = Set(Set(bar.gameObject.AddComponent<SimpleSlider>(), "background", bar), "fill", fill);
        slider.value = 0.4f;
        Assert.Equal(120, fill.sizeDelta.x, 3);
        int loops = 0;
        bool done = false;
        slider.onLoopOnce = () => loops++;
        slider.onAnimationValueChangeComplate = () => done = true;
        slider.animationValue = 2.3f;
        float start = Time.time, duration = slider.GetAnimationDuration(2.3f);
        TestGame.RunUntil(() => done, 6);
        Assert.Equal(2, loops);
        Assert.Equal(90, fill.sizeDelta.x, 3);
        Assert.Equal(duration, Time.time - start, 1);
        // stopped mid-loop, a small delta plays no stale loop; a delta below zero ends at zero
        slider.animationValue = 2.5f;
        TestGame.Run(0.1f);
        slider.StopAnim();
        (loops, done) = (0, false);
        slider.animationDeltaValue = 0.1f;
        Assert.True(TestGame.RunUntil(() => done, 3));
        Assert.Equal((0, 135f), (loops, fill.sizeDelta.x));
        done = false;
        slider.animationDeltaValue = -0.9f;
        Assert.True(TestGame.RunUntil(() => done, 3));
        Assert.Equal(0, fill.sizeDelta.x, 3);

        var stars = new GameObject("Stars");
        stars.SetActive(false);
        var count = Set(stars.AddComponent<CountSlider>(), "m_GoList", Enumerable.Range(0, 5).Select(i => Scene.Child(stars.transform, "Star", typeof(Image))).ToList());
        stars.SetActive(true);
        count.value = 3;
        count.value = 9;
        Assert.Equal(new[] { true, true, true, false, false }, count.golist.Select(s => s.activeSelf));
    }

    [Fact]
    public void TogglesSelectAloneInTheirGroupOrFlipByThemselves()
    {
        TestGame.Start();
        var group = new GameObject("Tabs").AddComponent<SimpleToggleGroup>();
        var (a, b, solo) = (Toggle(group), Toggle(group), Toggle(null));
        b.OnPointerClick(new PointerEventData(null));
        Assert.Equal((false, true), (a.selectMark.activeSelf, b.selectMark.activeSelf));
        a.OnPointerClick(new PointerEventData(null));
        Assert.Equal((true, false), (a.selectMark.activeSelf, b.selectMark.activeSelf));
        solo.OnPointerClick(new PointerEventData(null));
        Assert.True(solo.selectMark.activeSelf);
        solo.OnPointerClick(new PointerEventData(null));
        Assert.False(solo.selectMark.activeSelf);
    }

    [Fact]
    public void TheGroupLayoutStacksItsActiveChildrenAndTheExtendLabelFitsItsText()
    {
        TestGame.Start();
        var layout = Ui(null, "List").gameObject.AddComponent<SimpleGroupLayout>();
        layout.m_Padding = new RectOffset(5, 0, 10, 0);
        layout.m_Spaciing = 5;
        var rows = new[] { 30, 99, 40, 50 }.Select(h => { var r = Ui(layout.transform, "Row"); r.sizeDelta = new Vector2(100, h); return r; }).ToArray();
        rows[1].gameObject.SetActive(false);
        layout.ReLayout();
        Assert.Equal(new[] { -10f, -45f, -90f }, rows.Where(r => r.gameObject.activeSelf).Select(r => r.anchoredPosition.y));
        layout.layoutDirection = SimpleGroupLayout.LayoutDirection.Horizontal;
        layout.ReLayout();
        Assert.Equal(new[] { 5f, 110f, 215f }, rows.Where(r => r.gameObject.activeSelf).Select(r => r.anchoredPosition.x));

        var label = Ui(null, "Bubble").gameObject.AddComponent<ExtendLabel>();
        var (text, bg) = (Ui(label.transform, "Text").gameObject.AddComponent<Text>(), Ui(label.transform, "Bg"));
        Set(Set(Set(label, "m_Text", text), "m_ImgRect", bg), "m_Padding", new RectOffset(10, 10, 10, 10));
        label.content = "Hi\nthere";
        Assert.Equal((new Vector2(90, 48), new Vector2(10, -10)), (bg.sizeDelta, text.rectTransform.anchoredPosition));
        label.content = new string('a', 20);
        Assert.Equal(new Vector2(220, 34), label.rectTransform.sizeDelta);
    }

    [Fact]
    public void TheCycledScrollViewShowsOnlyTheRowsInView()
    {
        TestGame.Start();
        var view = Ui(null, "View");
        var list = view.gameObject.AddComponent<Rows>();
        (list.viewRect, list.content, list.padding, list.space, list.perLineCount) = (view, Ui(view, "Content"), new RectOffset(), new Vector2(0, 10), 1);
        list.itemTemplate = Ui(list.content, "Row").gameObject.AddComponent<Text>();
        list.itemTemplate.rectTransform.sizeDelta = new Vector2(100, 30);
        list.Init();
        list.AddModule(10);
        list.Build();
        list.UpdateContentSize();
        TestGame.Run(TestGame.Frame);
        Assert.Equal(390, list.content.sizeDelta.y);
        Assert.Equal(new[] { "0", "1", "2" }, Shown(list));
        list.content.anchoredPosition = new Vector2(0, 200);
        TestGame.Run(TestGame.Frame);
        Assert.Equal(new[] { "5", "6", "7" }, Shown(list));
    }

    [Fact]
    public void TranslatedTextsAreRetranslatedUntilTheirObjectIsDestroyed()
    {
        TestGame.Start();
        var title = new GameObject("Title", typeof(Text)).GetComponent<Text>();
        title.text = "Start";
        title.gameObject.AddComponent<TextAmend>();
        var sign = new GameObject("Sign", typeof(TextMeshPro)).GetComponent<TextMeshPro>();
        sign.text = "Shop";
        sign.gameObject.AddComponent<TextMeshPro3DAmend>();
        (title.text, sign.text) = ("x", "y");
        TextTranslateManager.instance.TranslateAll();
        Assert.Equal(("Start", "Shop"), (title.text, sign.text));
        Object.Destroy(sign.gameObject);
        (title.text, sign.text) = ("x", "y");
        TextTranslateManager.instance.TranslateAll();
        Assert.Equal(("Start", "y"), (title.text, sign.text));
    }

    [Fact]
    public void TheTestKeysDropCoinsThatFlyToThePlayerAndCastACoinToItsTarget()
    {
        TestGame.Start();
        var coins = Scene.Child(null, "CoinTest").AddComponent<CoinTest>();
        coins.transform.position = new Vector3(3, 0, 3);
        var cast = Scene.Child(null, "ResEffectTest").AddComponent<ResEffectTest>();
        (cast.root, cast.target, cast.resId) = (Scene.Child(null, "From").transform, Scene.Child(null, "To").transform, 5);
        cast.root.position = new Vector3(0, 1, 0);
        cast.target.position = new Vector3(4, 1, 2);
        TestGame.Run(TestGame.Frame);
        Input.PressKey(KeyCode.Space);
        TestGame.Run(TestGame.Frame);
        var dropped = Clones("GoldCoin").Where(c => c.activeSelf).ToArray();
        Assert.Equal(20, dropped.Length);
        Assert.All(dropped, c => Assert.Equal(3, c.transform.position.x));
        var effect = Clones("CoinCast").Single(c => c.activeSelf);
        TestGame.Run(0.4f);
        Assert.False(effect.activeSelf);
        Assert.True(Vector3.Distance(cast.target.position, effect.transform.position) < 0.01f);
        Input.PressKey(KeyCode.Return);
        TestGame.Run(2.5f);
        Assert.All(dropped, c => Assert.False(c.activeSelf));
        Assert.All(dropped, c => Assert.True(Vector3.Distance(TestGame.Player.transform.position, c.transform.position) < 0.01f));
        // coins recycled all at once mid-flight and dropped again stay where they were dropped
        Input.PressKey(KeyCode.Space);
        TestGame.Run(TestGame.Frame);
        Input.PressKey(KeyCode.Return);
        TestGame.Run(0.5f);
        CoinMgr.instance.RecycleAll();
        Input.PressKey(KeyCode.Space);
        TestGame.Run(2.5f);
        Assert.All(dropped, c => Assert.True(c.activeSelf && c.transform.position.x == 3));
    }

    public class Rows : CycledScrollView_Csharp<Text, Row> { }

    public class Row : CycledItemWnd<Text>
    {
        public override void InitWnd() { }
        public override void Refresh() => wnd.text = idx.ToString();
    }

    static string[] Shown(Rows list) => list.content.GetComponentsInChildren<Text>().Where(t => t.transform.localScale == Vector3.one && t.text != "").Select(t => t.text).ToArray();

    static SimpleToggle Toggle(SimpleToggleGroup group)
    {
        var go = new GameObject("Toggle");
        go.SetActive(false);
        var toggle = go.AddComponent<SimpleToggle>();
        (toggle.group, toggle.selectMark) = (group, Scene.Child(go.transform, "Mark"));
        go.SetActive(true);
        return toggle;
    }

    static WUGUIWordTips[] WordTips() => Framework.instance.canvasManager.canvasInfos[(int)UILayer.World].canvas.GetComponentsInChildren<WUGUIWordTips>();

    static RectTransform Ui(Transform parent, string name) => (RectTransform)Scene.Child(parent, name, typeof(RectTransform)).transform;

    static IEnumerable<GameObject> Objects() => ((List<GameObject>)typeof(Engine).GetField("s_Objects", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).ToArray();

    static GameObject[] Clones(string name) => Objects().Where(g => g.name == name + "(Clone)").ToArray();

    static AudioSource[] Sources(string clip) => Objects().Select(g => g.GetComponent<AudioSource>()).Where(s => s != null && s.clip?.name == clip).ToArray();

    static T Set<T>(T target, string field, object value)
    {
        typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
        return target;
    }

    static void Write(string dir, string file, string text)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dir, file)));
        File.WriteAllText(Path.Combine(dir, file), text);
    }
}
