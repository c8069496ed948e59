// The main menu scene (build index 1): coins and food, volumes, the first-run tutorial, the like
// reward, the card draw, the collection and deck, and the campaign map, as the menu's scripts read them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MenuScene
{
    const string Art = "UI/Card_Image/";   // card art: this prefix + the card's imageID
    const string ArtChild = "Image_卡牌";    // the art child of a collection tile and a deck icon

    static readonly string[] Generals = { "马超", "甘宁", "郭嘉", "黄月英", "邓艾", "蔡文姬" };
    static readonly string[] Rarities = { "Common", "Rare", "Elite", "Legendary" };

    public static void Build()
    {
        Obj("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        var canvas = Obj("Canvas").transform;
        var menu = Menu(canvas);
        // The menu's own AudioManager.
        AudioManager("UI", new AudioData { audioCliName = "翻转卡牌", audioClip = Clip("Audio/翻转卡牌"), volume = 1 },
            new AudioData { audioCliName = "抽到金卡", audioClip = Clip("Audio/抽到金卡"), volume = 1 });
        Lottery(canvas, menu);
        CardBag(canvas, menu);
        Map(canvas, menu);
    }

    /// <summary>A button that also opens or closes a panel, as the inspector's GameObject.SetActive(bool) call does.</summary>
    static Button Toggle(Button b, GameObject panel, bool on)
    {
        b.onClick.AddPersistentListener(panel, "SetActive", on);
        return b;
    }

    static MainMenu Menu(Transform canvas)
    {
        var menu = Add<MainMenu>("MainMenu", canvas);
        Set(menu, "text_Coin", Text("text_Coin", canvas));
        Set(menu, "text_Food", Text("text_Food", canvas));
        Set(menu, "audioData", new AudioData { audioCliName = "menu", audioClip = Clip("Audio/menu"), volume = 1 });
        var settings = Obj("Panel_设置", canvas).transform;
        Set(menu, "slider_BGM", Slider("slider_BGM", settings));
        Set(menu, "slider_SFX", Slider("slider_SFX", settings));
        Button("Button_返回标题", settings, menu, "BackStartScene");
        Button("Button_退出", settings, menu, "GameQuit");
        Button("Button_作者", settings, menu, "Jump_Worker");
        Button("Button_教学视频", settings, menu, "Jump_Teach");

        // The like button glows and wobbles until the reward is taken; its panel pays it.
        var like = Image("Button_点赞", canvas);
        menu.dianzhang_buttn = like;
        menu.sanlian_anim = like.gameObject.AddComponent<Animator>();
        menu.light_sprite = Image("Image_光", like.transform);
        menu.not_dz_icon = Sprite("UI/MainMenu/已点赞");
        var likePanel = Add<Dianzhang_Panel>("Panel_点赞", canvas);
        likePanel.anim = likePanel.gameObject.AddComponent<Animator>();
        likePanel.not_dz_text = Text("Text_未点赞", likePanel.transform, "点赞领取1000金币").gameObject;
        likePanel.had_dz_text = Text("Text_已点赞", likePanel.transform, "已领取点赞奖励").gameObject;
        likePanel.menu = menu;
        Button("Button_三连", likePanel.transform, likePanel, "Complite_dianzhang");
        var battle = Image("Image_出征", canvas);
        var bob = battle.gameObject.AddComponent<ImageMove>();
        bob.iconTransform = battle.transform;
        Set(bob, "type", UIType.主菜单_战斗);

        // First-run tutorial: shown by MainMenu while the first-game flag is unset.
        var tutorial = Obj("panel_Tutorial", canvas, false).transform;
        var skip = Button("Button_跳过教程", tutorial, menu, "FristGameTutorial_SetTutorialBool");
        skip.onClick.AddPersistentListener(menu, "FristGameTutorial");
        skip.enabled = false;
        var writer = Text("Text_教程", tutorial).gameObject.AddComponent<TypeWriter>();
        Set(writer, "fullText", "主公，先去抽卡招兵买马吧！");
        Set(writer, "button", skip);
        var arrow = Image("Image_箭头", tutorial);
        var point = arrow.gameObject.AddComponent<ImageMove>();
        point.iconTransform = arrow.transform;
        Set(point, "type", UIType.箭头);
        Set(menu, "panel_Tutorial", tutorial.gameObject);
        Set(menu, "panel_TutorialSeven", Text("panel_TutorialSeven", tutorial, "打开卡包，挑选出战的卡牌").gameObject);
        Set(menu, "panel_TutorialElevne", Text("panel_TutorialElevne", tutorial, "打开地图，选择出征的关卡").gameObject);
        Set(menu, "panel_TutorialTwelve", Text("panel_TutorialTwelve", tutorial, "点击武都，出征！").gameObject);
        // Each step is one hint over the overlay; tapping it closes both until the next step.
        foreach (var step in new[] { "panel_TutorialSeven", "panel_TutorialElevne", "panel_TutorialTwelve" })
        {
            var go = tutorial.Find(step).gameObject;
            Toggle(Toggle(Button("Button_知道了", go.transform), go, false), tutorial.gameObject, false);
            go.SetActive(false);
        }
        return menu;
    }

    static void Lottery(Transform canvas, MainMenu menu)
    {
        var panel = Obj("panel_Lottery", canvas);
        var p = panel.transform;
        var lottery = panel.AddComponent<LotterySystem>();
        Set(menu, "panel_Lottery", panel);
        Set(menu, "text_Coin_Lottery", Text("text_Coin_Lottery", p));
        Set(lottery, "text_LotteryCount", Text("text_LotteryCount", p));
        lottery.Get_Card_Count_txt = Text("Get_Card_Count_txt", p);
        var one = Button("button_LotteryOne", p);
        var five = Button("button_LotteryFive", p);
        Set(lottery, "button_LotteryOne", one);
        Set(lottery, "button_LotteryFive", five);
        // The forced five-card draw of the tutorial sits on the tutorial overlay.
        Set(lottery, "button_LotteryFive_Tutorial", Button("button_LotteryFive_Tutorial", canvas.Find("panel_Tutorial")));
        lottery.Get_Card_panel = Obj("Get_Card_panel", p, false);
        var mask = Obj("Get_Card_Mask", p, false);
        var unmask = mask.AddComponent<DelayCancleObjectActivate>();
        unmask.mask = mask;
        lottery.Get_Card_Mask = mask;
        var single = Obj("Card_Single", p).transform;
        var fives = Obj("Card_Five", p).transform;
        Set(lottery, "prefab_ItemCardTranformParent_Single", single);
        Set(lottery, "prefab_ItemCardTranformParent_Five", fives);
        // Confirming the reveal clears the cards and brings the draw buttons back.
        var confirm = Button("button_Comfirmatin", p, lottery, "RemoveAllChildren", false);
        Toggle(confirm, lottery.Get_Card_panel, false);
        Toggle(confirm, one.gameObject, true);
        Toggle(confirm, five.gameObject, true);
        Toggle(confirm, confirm.gameObject, false);
        Set(lottery, "button_Comfirmatin", confirm.gameObject);
        Set(lottery, "fileAddress_Image", Art);
        Set(lottery, "textUI_ItemImage_Name", ArtChild);
        Set(lottery, "textUI_CurrentExperiencePoints", "Text_经验");
        Set(lottery, "prefab_ItemCard", FlipCard());
        Toggle(Button("Button_关闭抽卡", p, menu, "FristGameTutorial_Main"), panel, false);
        Toggle(Button("Button_抽卡", canvas), panel, true);
    }

    /// <summary>The reveal card of a draw: back over front, then the rarity frame.</summary>
    static GameObject FlipCard()
    {
        var card = Engine.NewPrefab("ItemCard");
        var t = card.transform;
        var flip = card.AddComponent<CardFlip>();
        card.AddComponent<CardFlipAnimation>();
        flip.front = Obj("front", t);
        flip.back = Obj("back", t);
        flip.text = Text("Text_遮罩", t);
        Image(ArtChild, t);
        Text("Text_经验", t);
        Set(flip, "text_Level", Text("text_Level", flip.front.transform));
        Set(flip, "text_CardName", Text("text_CardName", flip.front.transform));
        Set(flip, "text_Cost", Text("text_Cost", flip.front.transform));
        Set(flip, "image_Common", Obj("image_Common", t, false));
        Set(flip, "image_Rare", Obj("image_Rare", t, false));
        Set(flip, "image_Elite", Obj("image_Elite", t, false));
        Set(flip, "image_Legendary", Obj("image_Legendary", t, false));
        return card;
    }

    static void CardBag(Transform canvas, MainMenu menu)
    {
        var bag = Add<CardBagSystem>("CardBagSystem", canvas);
        var b = bag.transform;
        Set(bag, "image_CardBag", Tile());
        Set(bag, "image_CardBagName", ArtChild);
        Set(bag, "fileAddress_Image", Art);
        Set(bag, "InformationInterface_Soldier", Details(canvas, ItemType.Soldier));
        Set(bag, "InformationInterface_Spell", Details(canvas, ItemType.Spell));
        Set(bag, "InformationInterface_Building", Details(canvas, ItemType.Building));
        var general = Details(canvas, ItemType.Generals);
        Set(bag, "InformationInterface_Generals", general);

        // The collection: a list per type that orders its tiles when shown, and the generals.
        var panel = Obj("Panel_卡包", b, false);
        Toggle(Button("Button_卡包", canvas), panel, true);
        var hold = Obj("Card_Hold", b, false).transform;
        Set(bag, "transformParent_Soldier", List(panel.transform, "Soldier", ItemType.Soldier, hold));
        Set(bag, "transformParent_Spell", List(panel.transform, "Spell", ItemType.Spell, hold));
        Set(bag, "transformParent_Building", List(panel.transform, "Building", ItemType.Building, hold));
        foreach (var g in Generals)
        {
            var pick = Button("Button_" + g, panel.transform);
            pick.onClick.AddPersistentListener(bag, "ActivateObject_Generals", g);
            Toggle(pick, general, true);
        }
        Toggle(Button("Button_关闭卡包", panel.transform, menu, "FristGameTutorial_ColseCardBag"), panel, false);

        // The deck: icons built from the saved deck when the menu opens, the drop slot of a dragged tile, the general.
        var deck = Obj("Deck", canvas);
        var slot = deck.AddComponent<RectTransform>();
        slot.sizeDelta = new Vector2(1920, 300);
        bag.Card_slot = slot;
        bag.drag_item_parent = deck.transform;
        bag.Card_temp = Obj("Card_temp", b).transform;
        var icon = Icon();
        Set(bag, "transformParent_IconConfirmCard", deck.transform);
        Set(bag, "icon_confirmCard", icon);
        var list = deck.AddComponent<CardConfirmList>();
        Set(list, "cardPrefab", icon);
        Set(list, "transformParent_Card", deck.transform);
        Set(list, "image_CardBagName", ArtChild);
        Set(list, "fileAddress_Image", Art);
        var shown = Add<CardActivateObject_Generals>("Deck_副将", canvas).transform;
        foreach (var g in Generals) GeneralView(shown, g);
    }

    static Transform List(Transform panel, string name, ItemType type, Transform hold)
    {
        var list = Add<Item_attbute_panel>("Content_" + name, panel);
        list.attbute_type = type;
        list.patent = hold;
        return list.transform;
    }

    /// <summary>A collection tile: art, level, name, cost, rarity masks, the new mark and the pen copy dragged to the deck.</summary>
    static GameObject Tile()
    {
        var tile = Engine.NewPrefab("Image_CardBag");
        var t = tile.transform;
        var info = tile.AddComponent<CardInformation>();
        info.card_sprite = Image(ArtChild, t);
        Set(info, "text_Level", Text("text_Level", t));
        Set(info, "text_Name", Text("text_Name", t));
        Set(info, "text_Cost", Text("text_Cost", t));
        foreach (var r in Rarities) info.mask_list.Add(Obj(r, t));
        info.new_point = Obj("new_point", t, false);
        info.drag_Item = Obj("drag_Item", t, false);
        var d = info.drag_Item.transform;
        info.drag_anim = info.drag_Item.AddComponent<Animator>();
        info.drag_Level = Text("drag_Level", d);
        info.drag_Name = Text("drag_Name", d);
        info.drag_Cost = Text("drag_Cost", d);
        info.drag_sprite = Image("drag_sprite", d);
        // A tap: pointer down then up on the tile opens its details, and the card is no longer new.
        var tap = Button("AlreadyHave", t, info, "On_Point_Down");
        tap.onClick.AddPersistentListener(info, "On_Point_Up");
        tap.onClick.AddPersistentListener(info, "Cancel_new");
        return tile;
    }

    /// <summary>A deck icon; tapping it takes the card out of the deck.</summary>
    static GameObject Icon()
    {
        var icon = Engine.NewPrefab("icon_confirmCard");
        var t = icon.transform;
        var card = icon.AddComponent<CardDeselect>();
        Image(ArtChild, t);
        Set(card, "text_Level", Text("text_Level", t));
        Set(card, "text_CardName", Text("text_CardName", t));
        Set(card, "text_Cost", Text("text_Cost", t));
        Button("Button_移除", t, card, "Deselect");
        return icon;
    }

    static readonly string[] StatTexts = { "m_name", "level", "experiencePoints", "rarity", "cd", "cost", "describe" };
    static readonly string[] TroopTexts = { "spawnCount", "health", "attack_CD", "attack_Damage", "attack_Range", "moveSpeed" };
    static readonly string[] SkillTexts = { "skill_Name", "skill_describe", "pSkill_Name", "pSkill_describe" };

    /// <summary>The menu's details panel of one card type, with its Button_确认.</summary>
    static GameObject Details(Transform canvas, ItemType type)
    {
        var panel = Obj("InformationInterface_" + type, canvas, false);
        Button("Button_确认", panel.transform);
        Toggle(Button("Button_关闭", panel.transform), panel, false);
        Details(panel, type);
        return panel;
    }

    /// <summary>A card details panel (the menu's, or the battle's prefab) of one card type, with the fields that its fill method reads.</summary>
    internal static CardInformationInterface Details(GameObject panel, ItemType type)
    {
        var t = panel.transform;
        var info = panel.AddComponent<CardInformationInterface>();
        Set(info, "cardType", type);
        var names = new List<string>(StatTexts);
        if (type == ItemType.Generals)
        {
            names.AddRange(TroopTexts);
            names.AddRange(SkillTexts);
            var skills = Obj("Commander_Skills", t).transform;
            foreach (var g in Generals) info.Commander_Skills.Add(Obj(g, skills, false));
            GeneralImages(t);
        }
        else
        {
            names.Add("level_2");
            names.Add("gengYv");
            if (type == ItemType.Soldier) names.AddRange(TroopTexts);
            if (type == ItemType.Building) names.AddRange(new[] { "health", "attack_CD", "attack_Damage" });
            if (type != ItemType.Spell) names.Add("cost_2");
            Set(info, "fileAddress_Image", Art);
            Set(info, "image_ItemCard", Image("image_ItemCard", t));
            Set(info, "image_FillAmount", Image("image_FillAmount", t));
            Set(info, "image_MaxLevel", Obj("image_MaxLevel", t, false));
            var stars = Add<CardRarityStarShow>("cardRarityStarShow", t);
            for (int i = 1; i <= 4; i++) Obj("Star_" + i, stars.transform);
            Set(info, "cardRarityStarShow", stars);
        }
        if (type == ItemType.Soldier)
        {
            var mods = Obj("atk_mod_icon", t).transform;
            foreach (var m in System.Enum.GetNames(typeof(Card_atk_mod))) info.atk_mod_icon.Add(Obj(m, mods, false));
        }
        foreach (var n in names) Set(info, n, Text(n, t));
        return info;
    }

    /// <summary>The portrait, class tag and passive-skill name of every general, under the paths that the general panels look up.</summary>
    static void GeneralImages(Transform panel, string only = null)
    {
        var portrait = Obj("Image_副将图像", panel).transform;
        var tag = Obj("Image_职业标签", panel).transform;
        var passive = Obj("Image_副将名称", Obj("Image_被动技能描述", panel).transform).transform;
        foreach (var g in Generals)
            if (only == null || only == g)
                foreach (var parent in new[] { portrait, tag, passive })
                    Obj(g, parent, false);
    }

    /// <summary>The chosen general beside the deck, kept in step with the save.</summary>
    static void GeneralView(Transform shown, string general)
    {
        var view = Add<CardInformationInterface_MainMenu>(general, shown, false);
        var t = view.transform;
        view.cardName = general;
        Set(view, "cardType", ItemType.Generals);
        GeneralImages(t, general);
        foreach (var n in StatTexts) Set(view, n, Text(n, t));
        foreach (var n in TroopTexts) Set(view, n, Text(n, t));
        foreach (var n in SkillTexts) Set(view, n, Text(n, t));
    }

    /// <summary>The campaign map: a button per level, the hidden routes and the tip shown once they open.</summary>
    static void Map(Transform canvas, MainMenu menu)
    {
        var map = Add<Show_Hide_Level>("Panel_关卡", canvas);
        var m = map.transform;
        Toggle(Button("Button_出征", canvas, menu, "FristGameTutorial_OpenLevelPanel"), map.gameObject, true);
        var locked = Sprite("UI/Map/锁");
        foreach (var level in new[] { "武都", "武都_村落", "祁山", "上邽", "上邽_村落", "阴平", "陈仓故道", "陈仓故道_村落", "散关",
                     "陈仓", "陈仓_村落", "褒斜道", "褒斜道_村落", "五丈原", "街亭", "安定", "安定_村落", "郿城", "长安" })
        {
            // The level's place on the map: its button (the level's image), then the closed (or lock) and done icons drawn over it,
            // which catch the pointer while shown.
            var at = Obj("Button_" + level, m).transform;
            var b = Image("Button_" + level, at).gameObject.AddComponent<Button_Level>();
            b.levelName = level;
            Set(b, "button_Level", b.gameObject.AddComponent<Button>());
            Set(b, "isUnlocked", Image("isUnlocked", at).gameObject);
            Set(b, "isCompleteLevel", Image("isCompleteLevel", at, false).gameObject);
            b.room_cost = Text("room_cost", b.transform);
            b.Lock_sprite = locked;
            map.level_list.Add(b);
        }
        map.yingping_level = m.Find("Button_阴平").gameObject;
        map.yingping_level.SetActive(false);
        map.yingping_load = Obj("Road_武都To阴平", m, false);
        map.shangbangTochenchang = Obj("Road_上邽To陈仓", m, false);
        map.jietingTochenchang = Obj("Road_街亭To陈仓", m, false);
        map.wuzhangyuangTochenchang = Obj("Road_五丈原To陈仓", m, false);
        map.chenchangTojieting = Obj("Road_陈仓To街亭", m, false);
        map.chenchangTowuzhangyuang = Obj("Road_陈仓To五丈原", m, false);
        map.hide_tip_ui = Text("hide_tip_ui", m, "隐藏路线已开启").gameObject;
        map.hide_tip_ui.SetActive(false);
    }
}
