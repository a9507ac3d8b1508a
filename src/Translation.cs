using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Translation : MonoBehaviour
{

    public static Dictionary<string, string> translationDictionary = null;

    public static Dictionary<int, string> chineseBuildLeagueNames = new Dictionary<int, string>()
    {
        {18,"中国足球协会超级联赛"},{197, "中国足球协会甲级联赛"}
    };
    public static Dictionary<int, string> chineseBuildCupNames = new Dictionary<int, string>()
    {
        {0,"中国足球协会杯赛"}
    };
    public static Dictionary<int, string> chineseBuildContiCupNames = new Dictionary<int, string>()
    {
        {0,"亚洲冠军联赛"}
    };
    public static Dictionary<int, string> chineseBuildClubNames = new Dictionary<int, string>()
    {
        {1153,"北京中赫国安"},{1152, "长春亚泰"}, {2031, "重庆当代力帆"}, {1521, "广州恒大淘宝"}, {1344, "广州富力"}, {2772, "贵州恒丰智诚"},
        {3047, "河北华夏幸福"}, {1516, "河南建业"}, {1519, "江苏苏宁易购"}, {1677, "辽宁沈阳开新"}, {1068, "山东鲁能泰山"}, {1066, "上海绿地申花"}, {2288, "上海上港"},
        {2072, "天津权健"},
        {1069, "天津亿利"},{2618,"延边富德"}
    };
    public static Dictionary<int, string> chineseBuildStadiumNames = new Dictionary<int, string>()
    {
        //16
        {604, "北京工人体育场"},{603,"长春经开体育场"},{758,"重庆奥林匹克体育中心"},{680,"广州天河体育中心"},{647,"广州越秀山体育场"},
        {799,"贵阳奥林匹克体育中心"},{800,"秦皇岛市奥体中心体育场"},{676,"郑州航海体育场"},{678,"南京奥林匹克体育中心"},{705,"沈阳奥林匹克体育中心"},
        {587,"济南奥体中心鲁能大球场"},{586,"上海虹口足球场"},{779,"上海体育场"},{762,"天津海河教育园区体育场"},{588,"天津奥体中心体育场"},
        {793,"延吉市人民体育场"}
    };
    public static Dictionary<int, string> chineseBuildPlayerNames = new Dictionary<int, string>()
    {
        {57423,"侯森" },{51228,"克里梅茨" },{57062,"于洋" },{57175,"李磊" },{41210,"拉尔夫" },{11654,"张晓彬" },{56953,"张池明" },{57429,"朴成" },{2849,"索里亚诺" },{53652,"张稀哲" },{57193,"宋博轩" },{57240,"晋鹏翔" },{89962,"朱朝庆" },{89960,"杜明洋" },{77227,"金泰延" },{31140,"于大宝" },
       {26469,"张辛昕"},{18281,"雷纳托·奥古斯托"},{26453,"杨智"},{87856,"唐诗"},{57427,"李翰博"},{89956,"郭全博"},{40153,"吕鹏"},{89961,"吴贵超"},{89958,"姜涛"},{80776,"巴顿"},{57425,"雷腾龙"},
{57239,"赵和靖"},{80522,"刘宇"},{86048,"殷亚吉"},{69938,"于睿"},{53729,"伊斯梅洛夫"},{43627,"马里尼奥"},{26402,"杜震宇"},{31165,"伊加洛"},{3921,"胡斯蒂"},{89936,"王金良"},
        {80524,"祎凡"},{60519,"积施利"},{57416,"孙捷"},{57417,"蒋哲"},{40188,"范晓冬"},{89935,"郭亮"},{77209,"曹紫珩"},{77210,"何超"},{77211,"李尚"},{80523,"吴亚轲"},
        {26420,"阎峰"}, {86047,"左伊藤"}, {57137,"张力"}, {89937,"关昊"}, {52475,"谭龙"}, {57421,"程长城"}, {70145,"李光"}, {26419,"张笑非"},   {91606,"赵鸣宇"},      {14265,"布鲁诺·梅内盖尔"},
{80529,"周大地"}, {26482,"邓小飞"}, {85962,"李放"},      {89963,"房政阳"}, {57298,"郑涛"}, {64749,"郑又荣"}, {89964,"曾帅"}, {77200,"冯劲"}, {57300,"丁捷"},
{57237,"刘宇"}, {57540,"彭欣力"}, {57247,"吴庆"}, {85961,"王敏"}, {69035,"尤里"}, {47818,"米洛维奇"}, {80515,"王维成"}, {77191,"隋维杰"}, {40143,"徐洋"},
        {89965,"刘欢"},{57324,"隋东陆"},{77198,"崔永哲"},         {22918,"陈雷"},        {40148,"刘卫东"},        {80046,"廖均健"},        {89966,"元敏诚"},        {29441,"阿兰·卡尔德克"},
        {89967,"姚道刚"},{89968,"杨柯"}, {80511,"陈安琪"}, {61298,"费尔南多"}, {89969,"南松"}, {77263,"廖力生"}, {70151,"梅方"}, {74504,"徐新"}, {47046,"张琳芃"},
        {22972,"冯潇霆"},{33328,"阿兰·卡瓦略"},    {19974,"郑智"}, {41270,"高拉特"}, {68419,"王上源"}, {77262,"方镜淇"}, {26484,"荣昊"}, {40149,"张文钊"}, {26448,"黄博文"}, {40168,"刘健"},
        {40134,"曾诚"}, {52858,"于汉超"}, {40207,"张成林"}, {57214,"邹正"}, {80782,"王靖斌"}, {40170,"郑龙"}, {43809,"金英权"}, {22921,"郜林"}, {33384,"穆里奇"}, {57165,"刘殿座"},
        {22954,"李学鹏"}, {80773,"陈泽鹏"}, {90012,"温家宝"}, {90011,"赵天赐"}, {57322,"程月磊"}, {90023,"向柏旭"}, {90017,"张功"}, {9671,"奥特森"}, {91611,"杨万顺"}, {35867,"扎哈维"},
{54618,"儒尼奥尔·乌索"},       {42872,"吉安努"},        {38597,"雷纳蒂尼奥"},       {57176,"姜至鹏"},       {80770,"叶楚贵"},        {85964,"曾超"},         {85967,"宁安"},        {80764,"张晨龙"},       {70038,"弋腾"},
        {57258,"姜积弘"},      {57328,"唐淼"},        {91612,"朱迪"},         {40235,"卢琳"},        {77222,"麦嘉键"},        {40184,"韩锋"},         {90018,"马骏亮"},   {57127,"王嘉楠"},       {40146,"肖智"},
        {54643,"陈志钊"},       {57431,"李提香"},       {85965,"黄政宇"},       {85969,"黎宇杨"},       {90016,"陈伟铭"},       {89987,"苏渤洋"},       {89995,"唐鑫"},       {89996,"法图斯"},       {85966,"杨挺"},       {89990,"林隆昌"},
        {69940,"范云龙"},       {89997,"王帆"},       {49617,"切里"},       {14437,"尼基察·耶拉维奇"},       {89998,"张萌琪"},       {89988,"王卓"},       {90002,"伊力哈木江"},       {80774,"闵俊麟"},       {77260,"常飞亚"},       {57332,"梁岩峰"},
        {89991,"蒋亮"},       {80781,"梁学铭"},      {73590,"韩鹏飞"},      {89999,"王军"},      {89992,"张智"},      {8952,"马里奥·苏亚雷斯"},      {35515,"麦克格文"},      {90000,"李营健"},         {89993,"刘浩"},        {9001,"冷史翱"},       {48195,"欧阳耀冲"},       {90003,"安外尔·麦麦提艾力"},
        {57212,"逄志泉"},        {22943,"杜威"},        {89989,"李磊"},        {89994,"赵辉"},        {2823,"鲁文·卡斯特罗"},        {22995,"欧亚"},        {22962,"赵明剑"},        {70128,"赵宇豪"},         {57255,"金洋洋"},       {69830,"罗森文"},        {40171,"姜宁"},        {86018,"贾晓琛"},        {57249,"董学升"},       {86022,"桂宏"},       {86016,"李皓然"},       {40304,"金周荣"},         {70166,"尹鸿博"},        {86020,"朱海威"},
        {86013,"芦洋"},         {23007,"杨程"},        {18234,"阿洛伊西奥"},        {3598,"拉维奇"},        {40205,"任航"},        {10648,"姆比亚"},         {57246,"姜文骏"},       {12266,"热尔维尼奥"},       {45437,"张呈栋"},       {86019,"张利峰"},        {86017,"李行"},        {89982,"徐天沅 "},        {77226,"丁海峰"},        {86012,"高准翼"},       {89980,"苏维超"},       {89981,"车世伟"},        {91619,"吴国栋"},        {91620,"陈唐"},       {57218,"宋文杰"},      {89971,"温智翔"},       {86055,"龙成"},      {89972,"萨利赫"},      {73462,"埃迪·戈麦斯"},       {57124,"顾操"},       {70046,"冯卓毅"},      {86065,"胡靖航"},      {20466,"博雷克·多奇卡尔"},       {84296,"巴索戈"},       {70150,"柯钊"},       {77170,"王国明"},       {70165,"阿布都外力"},       {57314,"冯刚"},
        {89976,"张仔儒"},       {77207,"杨阔"},       {70148,"吴龑"},       {26477,"杨昌鹏"},       {57125,"张可"},       {89973,"靳琪"},       {89977,"龙威"},       {86054,"王飞"},       {89974,"刘恒"},       {80713,"陈灏"},       {80520,"罗恒"},       {86051,"路尧"},       {80517,"袁野"},       {89978,"杜长杰"},       {80518,"钟晋宝"},       {89979,"闫浩"},         {171,"瓦兹特"},
        {69939,"陈子介"},       {57306,"顾超"},       {77231,"李昂"},          {57527,"周云"},          {48311,"塞恩斯布里"},         {27951,"拉米雷斯"},        {40211,"刘建业"},        {69216,"罗杰·马丁内斯"},         {32901,"阿莱克斯·特谢拉"},         {57315,"谢鹏飞"},       {77234,"张晓彬"},       {77236,"陶源"},         {89931,"高天意"},       {91591,"叶尔凡·叶孜木江"},       {86043,"刘伟"},       {89934,"黄嘉俊"},       {77235,"张新林"},         {57311,"曹海清"},        {57187,"吴曦"},         {89928,"李海涛"},       {57531,"吉翔"},        {57184,"杨家威"},        {70141,"杨笑天"},         {89932,"陈吉"},        {26434,"张思鹏"},      {57148,"高迪"},        {89933,"黄紫昌"},       {57334,"汪嵩"},       {42411,"穆坎乔"},        {40152,"杨博宇"},       {70143,"戈伟"},      {57296,"吴高俊"},        {57305,"王皓"},        {26435,"郎征"},        {57301,"杨宇"},         {40198,"张野"},        {45170,"乌贾"},        {80742,"桑一非"},        {70123,"胡延强"},       {22507,"詹姆斯·查曼加"},        {90008,"张延军"},       {90009,"李成林"},      {57295,"宋琛"},      {90005,"穆芊羽"},      {23004,"王亮"},         {57304,"杨旭"},
        {85996,"王峤"},         {35275,"阿萨尼·卢金亚"},        {85995,"张振强"},       {69937,"芦强"},        {90006,"杨帅"},        {70181,"李家赫"},         {40202,"石笑天"},       {70126,"王珐"},       {77240,"吕伟"},       {70156,"刘尚坤"},       {57262,"倪玉崧"},
        {91593,"孙兆靓"},       {90007,"蒋英浩"},       {90010,"熊振峰 "},       {53849,"鲍马尔"},       {35507,"贝卡门加"},       {57202,"刘震理"},       {57140,"李松益"},       {90027,"刘军帅"},       {41229,"吉尔"},       {53923,"郑铮"},       {57144,"王彤"},       {23009,"崔鹏"},       {86031,"郭田雨"},       {3787,"迭戈·塔尔德利"},       {23010,"张弛"},
        {23015,"李微"},         {23011,"周海滨"},        {57146,"吴兴涵"},       {15169,"帕皮斯·西塞"},        {8530,"佩莱"},        {80759,"韩镕泽"},       {57145,"刘彬彬"},       {22990,"蒿俊闵"},       {57209,"宋龙"},       {80761,"齐天羽"},       {22946,"王大雷"},       {77257,"崔巍"},       {77258,"成源"},
        {91617,"魏敬宗"},       {90028,"刘洋"},       {69829,"金敬道"},       {90030,"李海龙"},       {50195,"戴琳"},       {86027,"王炯"},       {50017,"姜嘉俊"},       {57188,"熊飞"},       {57534,"李建滨"},       {52652,"金基熙"},       {40142,"王寿挺"},       {57207,"栗鹏"},       {22922,"毛剑卿"},       {40144,"张璐"},       {33967,"乔瓦尼·莫雷诺"},       {23006,"吕征"},       {91375,"陈钊"},       {11584,"瓜林"},
        {57217,"朱建荣"},       {65940,"李运秋"},       {2359,"马丁斯"},       {57515,"沈俊"},       {33689,"邱盛炯"},       {57230,"柏佳骏"},       {57189,"王林"},      {40181,"秦升"},       {40221,"李帅"},      {50653,"曹赟定"},      {85993,"徐骏敏"},       {57192,"陶金"},      {90031,"王伟"},
        {3684,"特维斯"},        {80734,"刘嘉伟"},       {57128,"毕津浩"},       {90034,"吕品"},       {90032,"刘若钒"},       {70125,"孙世林"},      {85991,"陈涛"},       {90033,"丛震"},       {65702,"颜骏凌"},       {76633,"张卫"},       {65942,"王燊超"},       {65941,"汪佳捷"},       {65944,"蔡慧康"},       {65226,"武磊"},       {38535,"奥斯卡"},       {41226,"埃尔克森"},       {33654,"胡尔克"},
        {65947,"吕文君"},       {90036,"魏震"},       {70121,"李圣龙"},      {65946,"林创益"},       {453,"里卡多·卡瓦略"},
        {90037,"张华晨"},       {76634,"张一"},       {22411,"于海"},       {65937,"孙乐"},       {65938,"傅欢"},       {90040,"雷文杰"},       {48212,"艾哈迈多夫"},
        {90038,"高海生"},       {57307,"石柯"},       {77250,"贺惯"},       {77254,"郑致云"},       {90042,"高志杰"},
        {76719,"韦世豪"},      {90035,"陈威"},       {86063,"施晓东"},       {90039,"俞豪"},       {90043,"陈彬彬"},
        {57293,"张鹭"},      {89945,"刘盛"},      {40177,"王杰"},      {89946,"刘奕鸣"},
        {57297,"杨善平"},      {56561,"裴帅"},       {22969,"赵旭日"},       {78520,"张修维"},       {18852,"帕托"},       {61416,"格乌瓦尼奥"},      {89947,"晏紫豪"},       {89948,"储金朝"},      {40194,"黄龙"},       {89949,"基蓝马"},       {70107,"郑达伦"},       {89951,"苏缘杰"},       {89943,"张津 "},       {23014,"王晓龙"},
        {65845,"权敬源"},      {23000,"杨君"},       {91624,"钱宇淼"},      {91625,"张源"},       {77256,"糜昊伦"},       {89950,"张诚"},
        {16087,"维特塞尔"},       {22988,"李星灿"},       {22992,"张烁"},
        {29169,"安托尼·莫德斯特"},       {40182,"孙可"},       {23016,"王永珀"},       {77238,"杜佳"},       {89939,"黄闯"},
        {40156,"赵宏略"},       {86059,"潘喜明"},       {57191,"邱添一"},       {26400,"王栋"},       {47970,"阿切姆蓬"},       {57278,"胡人天"},       {72819,"迪亚涅"},      {7242,"米克尔"},
      {77815,"李源一"},       {77241,"王秋明"},       {56228,"黄锡镐"},       {40159,"聊博超"},       {86062,"郭毅"},       {57279,"惠家康"},       {57281,"周燎"},       {57274,"白岳峰"},       {89942,"杨立瑜"},       {86058,"赵英杰"},
        {77239,"郭皓"},       {57275,"聂涛"},       {89941,"黄嘉润"},       {47988,"买提江"},       {22978,"曹阳"},       {45648,"古德利"},       {33693,"谭望嵩"},       {57273,"杨启鹏"},       {89938,"李铮"},       {89940,"周其明"},
        {80519,"雷永驰"},       {57245,"周通"},       {85486,"尹光"},          {89983,"姜卫鹏"},        {85494,"田依浓"},        {89984,"张炜"},       {19583,"佩特科维奇"},        {86035,"李勋"},        {85505,"韩光徽"},       {80553,"池忠国"},        {85506,"布巴卡·斯蒂夫"},        {80709,"崔仁"},        {85493,"姜洪权"},      {85508,"金波"},        {77192,"韩青松"},        {85491,"吴永春"},       {85498,"朴世豪"},       {89985,"金成俊"},      {86033,"李浩"},   {85492,"金贤"},          {85485,"池文一"},        {85497,"裴育文"},         {85499,"李浩杰"},        {85490,"金弘宇"},         {37809,"古兹米奇"},        {34461,"巴尔德·拉马"},        {85495,"艾合买江"},        {77249,"董佳林"},        {85507,"孙君"},        {89986,"李龙"},        {91574,"杨艾龙"},
        {44414,"黄一琇"},        {91626,"魏来"},        {89957,"张岩"},        {89959,"黄超"},        {91616,"宁伟辰"},        {91610,"龙文灏"},        {91613,"张坚浚"},        {91572,"李强"},        {91573,"金灿日"},      {91594,"张瑞真 "},       {91604,"历鸿"},       {91605,"闫旭"},       {86053,"潘嘉俊"},       {91618,"曹盛"}
    };

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    //Make sure to call this function anywhere we have a constant added directly
    // to the source code so it can show up in the translation editor 
    public static string TextNeedsDeciding(string text)
    {
        Debug.LogError("Translation::TextNeedsDeciding() String of text needs deciding / translating : " + text);
        return text;
    }

    //Get's the translated string using 'key'
    public static string GetText(string key)
    {
        //If 'key' has reference to a string prefab (begins with string-)
        //  we must remove the prefix identifier (vital for the translation to work)
        if (key.StartsWith("string-"))
        {
            key = key.Remove(0, 7);
        }

        string returnedText = "###" + key + "###";

        if (translationDictionary == null)
            LoadTranslationFromFile();

        if (translationDictionary.ContainsKey(key))
        {
            returnedText = translationDictionary[key];
        }

        return returnedText;
    }

    //Replace in template string, eg: "I have 5 apples and 6 books", with a template("I have {string} apples and {number} books",apple=>5,book=>6,string=>"{3}",number=>"{4}")
    public static string TemplateReplace(string originalString, Dictionary<string, string> replacements)
    {
        foreach (KeyValuePair<string, string> entry in replacements)
        {
            originalString = originalString.Replace("{" + entry.Key + "}", entry.Value);
        }

        return originalString;
    }

    //Load translation from json file
    public static void LoadTranslationFromFile()
    {
        // Load Translation from Localisation Database using Language
        string savedLanguageCode = GetSavedLanguage();

        // Fall back to English when the language file is not available
        TextAsset translationFile;
        try
        {
            translationFile = Resources.Load("Translation_File_" + savedLanguageCode) as TextAsset;
        } catch (System.Exception)
        {
            translationFile = Resources.Load("Translation_File_" + "en_EN") as TextAsset;
        }

        if (translationFile == null)
        {
            translationFile = Resources.Load("Translation_File_" + "en_EN") as TextAsset;
        }

        var validFile = translationFile.ToString();
        var parsed = SimpleJSON.JSON.Parse(validFile);

        var dictionary = parsed.AsObject;

        // Reset Translation Dictionary
        translationDictionary = new Dictionary<string, string>();

        // Set Dictionary
        foreach (string key in dictionary.keys)
        {
            translationDictionary.Add(key + "", dictionary[key]);
        }
    }

    public static string GetSavedLanguage()
    {
        if (!PlayerPrefs.HasKey("PrefLang") || !Constants.AVAILABLE_LANGUAGES.ContainsKey(PlayerPrefs.GetString("PrefLang")))
        {
            // Get system defaualt language for new players
            string newLanguageCode = GetJsonLanguageCodeFromSystemLanguage(Application.systemLanguage.ToString());
            PlayerPrefs.SetString("PrefLang", newLanguageCode);
        }

        string prefLang = PlayerPrefs.GetString("PrefLang");

        return prefLang;
    }

    // Return language ISO Code
    public static string GetLanguageISOCultureCode(string languageCode)
    {
        switch (languageCode)
        {
            case "English":
            default: return "en-US";
            case "Español": return "es-ES";
            case "Français": return "fr-FR";
            case "Deutschland": return "de-DE";
            case "Italiano": return "it-IT";
            case "Nederlands": return "nl-NL";
            case "Português": return "pt-PT";
            case "Türkçe": return "tr-TR";
            case "Русский": return "ru-RU";
            case "日本語": return "ja-JP";
            case "한국어": return "ko-KR";
            case "中文 (简体)": return "zh-CN";
            case "中文 (繁體)": return "zh-TW";
            case "Zulu": return "zu-ZA";
            case "Polski": return "pl-PL";
            case "Indonesian": return "id-ID";
        }
    }



    // Return translation key from system language
    public static string GetJsonLanguageCodeFromSystemLanguage(string systemLanguage)
    {

#if UNITY_EDITOR
            return "en_EN";
#endif

        switch (systemLanguage)
        {
            case "Spanish": return "es_ES";
            case "French": return "fr_FR";
            case "German": return "de_DE";
            case "Italian": return "it_IT";
            case "Dutch": return "nl_NL";
            case "Portuguese": return "pt_PT";
            case "Turkish": return "tr_TR";
            case "Chinese":
            case "ChineseSimplified":
            case "ChineseTraditional":
                // Return mandarin if system language chinese
                return "zh_CN";
            default:
                if(Application.identifier == "com.jallevik.sm2018")
                {
                    // Return mandarin if build is mandarin
                    return "zh_CN";
                   
                }

                return "en_EN";
        }
    }

    public static bool TranslateScreenName(GameObject topBar, int screenId)
    {
        Text screenName = topBar.GetComponent<Text>();

        switch (screenId)
        {
            case 1:
                screenName.text = Translation.GetText("finances");
                break;
            case 3:
                screenName.text = Translation.GetText("inbox");
                break;
            case 4:
                screenName.text = Translation.GetText("overview");
                break;
            case 5:
                screenName.text = Translation.GetText("world");
                break;
            case 6:
                screenName.text = Translation.GetText("search");
                break;
            case 8:
                screenName.text = Translation.GetText("shop");
                break;
            case 9:
                screenName.text = Translation.GetText("squad");
                break;
            case 11:
                screenName.text = Translation.GetText("schedule");
                break;
            case 12:
                screenName.text = Translation.GetText("league");
                break;
            case 45:
                screenName.text = Translation.GetText("overview");
                break;
            case 13:
                screenName.text = Translation.GetText("facilities-name-training-ground");
                break;
            case 14:
                screenName.text = Translation.GetText("tactics");
                break;
            case 15:
                screenName.text = Translation.GetText("manager");
                break;
            case 16:
                screenName.text = Translation.GetText("compare");
                break;
            case 17:
                screenName.text = Translation.GetText("continental-comp");
                break;
            case 19:
                screenName.text = Translation.GetText("fixtures");
                break;
            case 20:
                screenName.text = Translation.GetText("facilities-name-scouting-network");
                break;
            case 21:
                screenName.text = Translation.GetText("Squad-Player");
                break;
            case 23:
                screenName.text = Translation.GetText("manager-traits");
                break;
            case 24:
                screenName.text = Translation.GetText("overview");
                break;
            case 25:
                screenName.text = Translation.GetText("player-traits");
                break;
            case 26:
                screenName.text = Translation.GetText("inbox");
                break;
            case 27:
                screenName.text = Translation.GetText("squad");
                break;
            case 28:
                screenName.text = Translation.GetText("MatchPreview");
                break;
            case 29:
                screenName.text = Translation.GetText("Squad-LineUp");
                break;
            case 30:
                screenName.text = Translation.GetText("Squad-Player");
                break;
            case 32:
                screenName.text = Translation.GetText("trophies");
                break;
            case 33:
                screenName.text = Translation.GetText("club-list");
                break;
            case 34:
                screenName.text = Translation.GetText("MatchPreview");
                break;
            case 35:
                screenName.text = Translation.GetText("MatchReport");
                break;
            case 47:
                screenName.text = Translation.GetText("transfers");
                break;
            case 36:
                screenName.text = Translation.GetText("cup-draw");
                break;
            case 37:
                screenName.text = Translation.GetText("overview");
                break;
            case 38:
                screenName.text = Translation.GetText("schedule");
                break;
            case 39:
                screenName.text = Translation.GetText("transfers");
                break;
            case 46:
                screenName.text = Translation.GetText("transfers");
                break;
            case 40:
                screenName.text = Translation.GetText("club-transfers");
                break;
            case 43:
                screenName.text = Translation.GetText("facilities-name-stadium-capacity");
                break;
            case 41:
                screenName.text = Translation.GetText("facilities-name-youth-academy");
                break;
            case 42:
                screenName.text = Translation.GetText("facilities-name-medical-centre");
                break;
            case 48:
                screenName.text = Translation.GetText("cup");
                break;
            case 49:
                screenName.text = Translation.GetText("facilities-name-stadium-capacity");
                break;
            case 50:
                screenName.text = Translation.GetText("club") + " " + Translation.GetText("search");
                break;
            case 51:
                screenName.text = Translation.GetText("community-page-heading");
                break;
            default:
                return false;
        }

        return true;
    }

    public static void TranslatePlayerProfileModal(GameObject modal)
    {
        modal.transform.Find("BottomPanel/ProfileNavBar/ProfileTab/Text").GetComponent<Text>().text = GetText("profile");
        modal.transform.Find("BottomPanel/ProfileNavBar/StatsTab/Text").GetComponent<Text>().text = GetText("stats");
        modal.transform.Find("BottomPanel/ProfileNavBar/AwardsTab/Text").GetComponent<Text>().text = GetText("attributes");

        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/BioPanel/Text").GetComponent<Text>().text = GetText("player-bio");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Nationality/title").GetComponent<Text>().text = GetText("nationality");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Foot/title").GetComponent<Text>().text = GetText("Squad-Foot");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/ContractBox/title").GetComponent<Text>().text = GetText("contract");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/AgeBox/title").GetComponent<Text>().text = GetText("Squad-Age");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Weight/title").GetComponent<Text>().text = GetText("player-weight");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Height/title").GetComponent<Text>().text = GetText("player-height");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Morale/title").GetComponent<Text>().text = GetText("Squad-Morale");

        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/ContractBox/wagestitle").GetComponent<Text>().text = GetText("wages");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/Fitness/title").GetComponent<Text>().text = GetText("training-type-fitness");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/FormBox/title").GetComponent<Text>().text = GetText("Squad-Form");

        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerStatus/StatusPanel/Text").GetComponent<Text>().text = GetText("player-status");

        modal.transform.Find("BottomPanel/Container/ContractContent/TransferBid/TransferOptions/SignPlayer/Text").GetComponent<Text>().text = GetText("cheat-buy-player-title");

        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/HealPlayer/Text").GetComponent<Text>().text = GetText("Heal-Player-Title");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/BoostMorale/Text").GetComponent<Text>().text = GetText("Boost-Morale-Title");
        modal.transform.Find("BottomPanel/Container/ProfileContent/PlayerBio/BoostFitness/Text").GetComponent<Text>().text = GetText("boost-fitness");
        modal.transform.Find("BottomPanel/Container/ContractContent/TransferBid/TransferOptions/SignPlayer/Text").GetComponent<Text>().text = GetText("cheat-buy-player-title");

        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/Current Season Overview/Panel/title").GetComponent<Text>().text = GetText("current-season-overview");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/Assists/Panel/title").GetComponent<Text>().text = GetText("playerinfo-assist");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/Goals/Panel/title").GetComponent<Text>().text = GetText("playerinfo-goal");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/Apps/Panel/title").GetComponent<Text>().text = GetText("appearance");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/Cards/Panel/title").GetComponent<Text>().text = GetText("cards");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/AvgRating/Panel/title").GetComponent<Text>().text = GetText("Squad-AvgPerformance");
        modal.transform.Find("BottomPanel/Container/StatsContent/CurrentSeasonsStats/MOTM/Panel/title").GetComponent<Text>().text = GetText("playerinfo-manofmatch");

        modal.transform.Find("BottomPanel/Container/AwardsContent/Technical/Panel/title").GetComponent<Text>().text = GetText("technical");
        modal.transform.Find("BottomPanel/Container/AwardsContent/mental/Panel/title").GetComponent<Text>().text = GetText("mental");
        modal.transform.Find("BottomPanel/Container/AwardsContent/physical/Panel/title").GetComponent<Text>().text = GetText("attr-type-physical");

        modal.transform.Find("BottomPanel/Container/ActionButtons/ScoutPlayer/Text").GetComponent<Text>().text = GetText("scout-player");
        modal.transform.Find("BottomPanel/Container/ActionButtons/MakeLoanBid/Text").GetComponent<Text>().text = GetText("make-loan-bid");
        modal.transform.Find("BottomPanel/Container/ActionButtons/MakeTransferBid/Text").GetComponent<Text>().text = GetText("make-transfer-bid");
        modal.transform.Find("BottomPanel/Container/ActionButtons/WithdrawBid/Text").GetComponent<Text>().text = GetText("withdraw-bid");
        modal.transform.Find("BottomPanel/Container/ActionButtons/OfferContract/Text").GetComponent<Text>().text = GetText("offer-contract");
        modal.transform.Find("BottomPanel/Container/ActionButtons/AddToShortlist/Text").GetComponent<Text>().text = GetText("add-to-shortlist");
        modal.transform.Find("BottomPanel/Container/ActionButtons/RemoveFromShortlist/Text").GetComponent<Text>().text = GetText("remove-from-shortlist");
        modal.transform.Find("BottomPanel/Container/ActionButtons/AddToTransferList/Text").GetComponent<Text>().text = GetText("add-to-transfer-list");
        modal.transform.Find("BottomPanel/Container/ActionButtons/RemoveFromTransferList/Text").GetComponent<Text>().text = GetText("remove-from-transfer-list");
        modal.transform.Find("BottomPanel/Container/ActionButtons/AddToLoanList/Text").GetComponent<Text>().text = GetText("add-to-loan-list");
        modal.transform.Find("BottomPanel/Container/ActionButtons/RemoveFromLoanList/Text").GetComponent<Text>().text = GetText("remove-from-loan-list");
        modal.transform.Find("BottomPanel/Container/ActionButtons/ComparePlayer/Text").GetComponent<Text>().text = GetText("compare-player");

        modal.transform.Find("BottomPanel/Container/ActionButtons/ReleasePlayer/Text").GetComponent<Text>().text = GetText("msg-player-release-title");
        modal.transform.Find("BottomPanel/Container/ActionButtons/MoveToReserve/Text").GetComponent<Text>().text = GetText("move-to-reserve");
        modal.transform.Find("BottomPanel/Container/ActionButtons/MoveToFirstTeam/Text").GetComponent<Text>().text = GetText("move-to-first");
        modal.transform.Find("BottomPanel/Container/ActionButtons/RespondToBid/Text").GetComponent<Text>().text = GetText("respond-to-bid");
        modal.transform.Find("BottomPanel/Container/ActionButtons/RecallFromLoan/Text").GetComponent<Text>().text = GetText("recall-from-loan");
    }

    public static void TranslateSplashLoadingScreen(GameObject screen)
    {
        if (Game.isDesktop)
        {
            screen.transform.Find("BackPanel/ContinuePanel/ContinueGameButton/Text").GetComponent<Text>().text = GetText("continue");
            screen.transform.Find("BackPanel/LoadGameButton/Text").GetComponent<Text>().text = GetText("Load-Game");
            screen.transform.Find("BackPanel/NewGameButton/Text").GetComponent<Text>().text = GetText("ctrl-1");
            screen.transform.Find("BackPanel/ShareBtn/Text").GetComponent<Text>().text = GetText("invite-friends");
            screen.transform.Find("BackPanel/SettingsBtn/Text (1)").GetComponent<Text>().text = GetText("settings");
            screen.transform.Find("FacebookConnect/Text").GetComponent<Text>().text = TemplateReplace(GetText("connect-fb-save"), new Dictionary<string, string>() { { "Facebook", "Facebook" }, { "2", 2.ToString() } });
        }
        else
        {
            screen.transform.Find("BackPanel/ContinuePanel/ContinueGameButton/Text").GetComponent<Text>().text = GetText("continue");
            screen.transform.Find("BackPanel/LoadGameButton/Text").GetComponent<Text>().text = GetText("Load-Game");
            screen.transform.Find("BackPanel/NewGameButton/Text").GetComponent<Text>().text = GetText("ctrl-1");
            screen.transform.Find("ShareBtn/Text").GetComponent<Text>().text = GetText("invite-friends");
            screen.transform.Find("SettingsBtn/Text (1)").GetComponent<Text>().text = GetText("settings");
            screen.transform.Find("FacebookConnect/Text").GetComponent<Text>().text = TemplateReplace(GetText("connect-fb-save"), new Dictionary<string, string>() { { "Facebook", "Facebook" }, { "2", 2.ToString() } });
        }
    }

    public static void TranslateClubPicker(GameObject screen)
    {
        screen.transform.Find("ClubPickerPanel/TakeControlBtn/Text").GetComponent<Text>().text = GetText("take-control");
    }

    public static void TranslateLeagueTables(GameObject screen)
    {
        screen.transform.Find("Headings/Headers/LeagueTablesTab/Text").GetComponent<Text>().text = GetText("tables");
        screen.transform.Find("Headings/Headers/ResultsTab/Text").GetComponent<Text>().text = GetText("results");
        screen.transform.Find("Headings/Headers/FixturesTab/Text").GetComponent<Text>().text = GetText("fixtures");
        screen.transform.Find("Headings/Headers/StatsTab/Text").GetComponent<Text>().text = GetText("stats");
        screen.transform.Find("Headings/Headers/HistoryTab/Text").GetComponent<Text>().text = GetText("history");

        screen.transform.Find("Headings/LeagueViewsBtn/Text").GetComponent<Text>().text = GetText("view");
        screen.transform.Find("Headings/StatsViewsBtn/Text").GetComponent<Text>().text = GetText("view");



        screen.transform.Find("Headings/LeagueViewsContent/Normal").GetComponent<Text>().text = GetText("inst-tacklingstyle-3");
        screen.transform.Find("Headings/LeagueViewsContent/HomeAway").GetComponent<Text>().text = GetText("home-away");
        screen.transform.Find("Headings/LeagueViewsContent/Form").GetComponent<Text>().text = GetText("league-form");
        screen.transform.Find("Headings/LeagueViewsContent/Attendance").GetComponent<Text>().text = GetText("attendance");

        screen.transform.Find("Headings/StatsViewsContent/Goals").GetComponent<Text>().text = GetText("Squad-GoalsScored");
        screen.transform.Find("Headings/StatsViewsContent/AvgPerform").GetComponent<Text>().text = GetText("Squad-AvgPerformance");
        screen.transform.Find("Headings/StatsViewsContent/Assists").GetComponent<Text>().text = GetText("Squad-Assists");
        screen.transform.Find("Headings/StatsViewsContent/MoM").GetComponent<Text>().text = GetText("playerinfo-manofmatch");
        screen.transform.Find("Headings/StatsViewsContent/Yellow").GetComponent<Text>().text = GetText("playerinfo-yellowcard");
        screen.transform.Find("Headings/StatsViewsContent/Red").GetComponent<Text>().text = GetText("playerinfo-redcard");

        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/ClubName").GetComponent<Text>().text = GetText("club");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Played").GetComponent<Text>().text = GetText("p");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Won").GetComponent<Text>().text = GetText("w");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Drawn").GetComponent<Text>().text = GetText("d");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Lost").GetComponent<Text>().text = GetText("l");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/GoalDiff").GetComponent<Text>().text = GetText("gd");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Points").GetComponent<Text>().text = GetText("pts");

        screen.transform.Find("Headings/LeagueHeaders/HomeAwayHeaders/Overall/Title").GetComponent<Text>().text = GetText("overall");
        screen.transform.Find("Headings/LeagueHeaders/HomeAwayHeaders/Home/Title").GetComponent<Text>().text = GetText("home-record");
        screen.transform.Find("Headings/LeagueHeaders/HomeAwayHeaders/AwayRecord/Title").GetComponent<Text>().text = GetText("away-record");

        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Team/ClubName").GetComponent<Text>().text = GetText("club");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Overall/Won").GetComponent<Text>().text = GetText("w");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Overall/Drawn").GetComponent<Text>().text = GetText("d");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Overall/Lost").GetComponent<Text>().text = GetText("l");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Overall/GoalsFor").GetComponent<Text>().text = GetText("gf");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Overall/GoalsAgainst").GetComponent<Text>().text = GetText("ga");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Home/Won").GetComponent<Text>().text = GetText("w");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Home/Drawn").GetComponent<Text>().text = GetText("d");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Home/Lost").GetComponent<Text>().text = GetText("l");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Home/GoalsFor").GetComponent<Text>().text = GetText("gf");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Home/GoalsAgainst").GetComponent<Text>().text = GetText("ga");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Away/Won").GetComponent<Text>().text = GetText("w");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Away/Drawn").GetComponent<Text>().text = GetText("d");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Away/Lost").GetComponent<Text>().text = GetText("l");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Away/GoalsFor").GetComponent<Text>().text = GetText("gf");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Away/GoalsAgainst").GetComponent<Text>().text = GetText("ga");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Points/GoalDiff").GetComponent<Text>().text = GetText("gd");
        screen.transform.Find("Container/DivHelper/LeagueTableContainer/HomeAwayContainer/HeaderRow/Points/Points").GetComponent<Text>().text = GetText("pts");

        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Won").GetComponent<Text>().text = GetText("w");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Drawn").GetComponent<Text>().text = GetText("d");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Lost").GetComponent<Text>().text = GetText("l");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/GoalDiff").GetComponent<Text>().text = GetText("gd");
        screen.transform.Find("Headings/LeagueHeaders/LeagueHeaders/Points").GetComponent<Text>().text = GetText("pts");

        screen.transform.Find("Headings/LeagueHeaders/FormHeaders/ClubName").GetComponent<Text>().text = GetText("club");
        screen.transform.Find("Headings/LeagueHeaders/FormHeaders/Form").GetComponent<Text>().text = GetText("league-form");
        screen.transform.Find("Headings/LeagueHeaders/FormHeaders/Points").GetComponent<Text>().text = GetText("points-from-last-games"); ;


        screen.transform.Find("Headings/LeagueHeaders/AttendanceHeaders/ClubName").GetComponent<Text>().text = GetText("club");
        screen.transform.Find("Headings/LeagueHeaders/AttendanceHeaders/Total").GetComponent<Text>().text = GetText("attendance-total");
        screen.transform.Find("Headings/LeagueHeaders/AttendanceHeaders/Avg").GetComponent<Text>().text = GetText("attendance-average");
        screen.transform.Find("Headings/LeagueHeaders/AttendanceHeaders/Capacity").GetComponent<Text>().text = GetText("facilities-capacity");



        screen.transform.Find("Headings/ResultsHeaders/NextBtn/Title").GetComponent<Text>().text = GetText("next");
        screen.transform.Find("Headings/ResultsHeaders/PrevBtn/Title").GetComponent<Text>().text = GetText("prev");


        screen.transform.Find("Headings/FixtureHeaders/NextBtn/Title").GetComponent<Text>().text = GetText("next");
        screen.transform.Find("Headings/FixtureHeaders/PrevBtn/Title").GetComponent<Text>().text = GetText("prev");


        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/Goals").GetComponent<Text>().text = GetText("csum-goal");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/GoalsHeader/Avg").GetComponent<Text>().text = GetText("average-per-game");

        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/AvgPerformHeader/AvgPerform").GetComponent<Text>().text = GetText("Squad-AvgPerformance");


        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/Assists").GetComponent<Text>().text = GetText("Squad-Assists");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/AssistsHeader/Avg").GetComponent<Text>().text = GetText("average-per-game");


        screen.transform.Find("Headings/StatsHeaders/MoMHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/MoM").GetComponent<Text>().text = GetText("playerinfo-manofmatch");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/MoMHeader/Avg").GetComponent<Text>().text = GetText("average-per-game");


        screen.transform.Find("Headings/StatsHeaders/YellowHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/Yellow").GetComponent<Text>().text = GetText("playerinfo-yellowcard");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/YellowHeader/Avg").GetComponent<Text>().text = GetText("average-per-game");

        screen.transform.Find("Headings/StatsHeaders/RedHeader/Nation").GetComponent<Text>().text = GetText("nation");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/Player").GetComponent<Text>().text = GetText("Squad-Player");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/ClubName").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/Red").GetComponent<Text>().text = GetText("playerinfo-redcard");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/App").GetComponent<Text>().text = GetText("Squad-Apps");
        screen.transform.Find("Headings/StatsHeaders/RedHeader/Avg").GetComponent<Text>().text = GetText("average-per-game");

        screen.transform.Find("Headings/HistoryHeaders/HistoryDetails").GetComponent<Text>().text = GetText("history");


        screen.transform.Find("Headings/LeagueViewsContent/Normal").GetComponent<Text>().text = GetText("inst-tacklingstyle-3");
        screen.transform.Find("Headings/LeagueViewsContent/HomeAway").GetComponent<Text>().text = GetText("home-away");
        screen.transform.Find("Headings/LeagueViewsContent/Form").GetComponent<Text>().text = GetText("Squad-Form");
        screen.transform.Find("Headings/LeagueViewsContent/Attendance").GetComponent<Text>().text = GetText("attendance");

        screen.transform.Find("Headings/StatsViewsContent/Goals").GetComponent<Text>().text = GetText("csum-goal");
        screen.transform.Find("Headings/StatsViewsContent/AvgPerform").GetComponent<Text>().text = GetText("Squad-AvgPerformance");
        screen.transform.Find("Headings/StatsViewsContent/Assists").GetComponent<Text>().text = GetText("Squad-Assists");
        screen.transform.Find("Headings/StatsViewsContent/MoM").GetComponent<Text>().text = GetText("playerinfo-manofmatch");
        screen.transform.Find("Headings/StatsViewsContent/Yellow").GetComponent<Text>().text = GetText("playerinfo-yellowcard");
        screen.transform.Find("Headings/StatsViewsContent/Red").GetComponent<Text>().text = GetText("playerinfo-redcard");
    }

    public static void TranslateWorldScreen(GameObject screen)
    {
        screen.transform.Find("ContinentsContainer/ScrollView/ContinentPanel/ContinentHeading/Title").GetComponent<Text>().text = GetText("all-continents");
        screen.transform.Find("CountryContainer/Content/CompHeading/Title").GetComponent<Text>().text = GetText("competitions");
        screen.transform.Find("CountryContainer/Content/CountryHeading/Title").GetComponent<Text>().text = GetText("scout-all-countries");
        screen.transform.Find("LeagueContainer/Content/LeagueHeading/Title").GetComponent<Text>().text = GetText("AllLeagues");
        screen.transform.Find("LeagueContainer/Content/CupHeading/Title").GetComponent<Text>().text = GetText("CupCompetitions");
    }

    public static void TranslateSearchScreen(GameObject screen)
    {
        screen.transform.Find("Container/TitlePanel/Text").GetComponent<Text>().text = GetText("player-search");

        //Title panel
        screen.transform.Find("Container/PlayerNameSearch/Text").GetComponent<Text>().text = GetText("player-name");
        screen.transform.Find("Container/InputField/Placeholder").GetComponent<Text>().text = GetText("enter-text");

        //Search panel
        screen.transform.Find("Container/Panel/PositionSearch/Text").GetComponent<Text>().text = GetText("position");
        screen.transform.Find("Container/Panel/RoleSearch/Text").GetComponent<Text>().text = GetText("role");
        screen.transform.Find("Container/Panel/NationalitySearch/Text").GetComponent<Text>().text = GetText("nationality");
        screen.transform.Find("Container/Panel/TransferStatusSearch/Text").GetComponent<Text>().text = GetText("transfers");
        screen.transform.Find("Container/Panel/CountrySearch/Text").GetComponent<Text>().text = GetText("country");
        screen.transform.Find("Container/Panel/AgeSearch/Text").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("Container/Panel/LeagueSearch/Text").GetComponent<Text>().text = GetText("league");
        screen.transform.Find("Container/Panel/ClubSearch/Text").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Container/Panel/RatingSearch/Text").GetComponent<Text>().text = GetText("Squad-Rating");
        screen.transform.Find("Container/Panel/SpecialitiesSearch/Text").GetComponent<Text>().text = GetText("specialities");

        //Others
        screen.transform.Find("ResetBtn/Text").GetComponent<Text>().text = GetText("reset");
        screen.transform.Find("SearchBtn/Text").GetComponent<Text>().text = GetText("search");

        screen.transform.Find("SearchResults/TitlePanel/Text").GetComponent<Text>().text = GetText("player-search");
        screen.transform.Find("SearchResults/ResultsContainer/ScrollView/Panel/NoPlayersRow/Text").GetComponent<Text>().text = GetText("upgrades-instant-scout-error");
        screen.transform.Find("SearchResults/Header/PlayerPos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("SearchResults/Header/PlayerName").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("SearchResults/Header/PlayerAge").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("SearchResults/Header/PlayerNation").GetComponent<Text>().text = GetText("Squad-Nat");
        screen.transform.Find("SearchResults/Header/PlayerValue").GetComponent<Text>().text = GetText("Squad-Value");
    }

    public static void TranslateSettingsScreen(GameObject screen)
    {
        screen.transform.Find("SettingsContents/Heading/Text").GetComponent<Text>().text = GetText("settings");
        screen.transform.Find("SettingsContents/Music/Text").GetComponent<Text>().text = GetText("music");
        screen.transform.Find("SettingsContents/SFX/Text").GetComponent<Text>().text = GetText("sfx");
        screen.transform.Find("SettingsContents/Language/Text").GetComponent<Text>().text = GetText("language");
        screen.transform.Find("SettingsContents/DataPack/Text").GetComponent<Text>().text = GetText("datapack");
        screen.transform.Find("SettingsContents/Tutorial/Text").GetComponent<Text>().text = GetText("tutorial");
        screen.transform.Find("SettingsContents/LinkDevice/Text").GetComponent<Text>().text = GetText("link-device");
        screen.transform.Find("SettingsContents/Help/Text").GetComponent<Text>().text = GetText("help");
        screen.transform.Find("SettingsContents/PlayCentre/Text").GetComponent<Text>().text = GetText("play-centre");
    }

    public static void TranslateSquadScreen(GameObject screen)
    {
        if (Game.isDesktop)
        {
            screen.transform.Find("SquadButtons/FirstTeamButton/text").GetComponent<Text>().text = GetText("first-team");
            screen.transform.Find("SquadButtons/ReserveTeamButton/text").GetComponent<Text>().text = GetText("reserve-team");
            screen.transform.Find("SquadButtons/LoanedOutButton/text").GetComponent<Text>().text = GetText("loaned-out");

            screen.transform.Find("Dropdown/Label").GetComponent<Text>().text = GetText("position");

            //Squad View
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Info").GetComponent<Text>().text = GetText("Squad-Info");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Age").GetComponent<Text>().text = GetText("Squad-Age");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Wage").GetComponent<Text>().text = GetText("wages");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Value").GetComponent<Text>().text = GetText("Squad-Value");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Condition").GetComponent<Text>().text = GetText("Squad-Con");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/PlayerMoral").GetComponent<Text>().text = GetText("Squad-Mor");


            screen.transform.Find("SquadContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Appearances").GetComponent<Text>().text = GetText("Squad-Apps");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Goals").GetComponent<Text>().text = GetText("Squad-GoalsScored");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Assists").GetComponent<Text>().text = GetText("Squad-Assists");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Mom").GetComponent<Text>().text = GetText("MoM");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/AverageRating").GetComponent<Text>().text = GetText("Squad-AvgPerformance");

            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Att").GetComponent<Text>().text = GetText("attacking");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Def").GetComponent<Text>().text = GetText("defending");
        }
        else
        {
            screen.transform.Find("SquadButtons/FirstTeamButton/text").GetComponent<Text>().text = GetText("first-team");
            screen.transform.Find("SquadButtons/ReserveTeamButton/text").GetComponent<Text>().text = GetText("reserve-team");
            screen.transform.Find("SquadButtons/LoanedOutButton/text").GetComponent<Text>().text = GetText("loaned-out");

            screen.transform.Find("Dropdown/Label").GetComponent<Text>().text = GetText("position");

            //Squad View
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Info").GetComponent<Text>().text = GetText("Squad-Info");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Age").GetComponent<Text>().text = GetText("Squad-Age");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Wage").GetComponent<Text>().text = GetText("wages");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Value").GetComponent<Text>().text = GetText("Squad-Value");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/Condition").GetComponent<Text>().text = GetText("Squad-Con");
            screen.transform.Find("SquadContainer/PlayerGeneralHeaders/PlayerMoral").GetComponent<Text>().text = GetText("Squad-Mor");


            screen.transform.Find("SquadContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Appearances").GetComponent<Text>().text = GetText("Squad-Apps");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Goals").GetComponent<Text>().text = GetText("Squad-GoalsScored");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Assists").GetComponent<Text>().text = GetText("Squad-Assists");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/Mom").GetComponent<Text>().text = GetText("MoM");
            screen.transform.Find("SquadContainer/PlayerStatslHeader/AverageRating").GetComponent<Text>().text = GetText("Squad-AvgPerformance");

            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Nat").GetComponent<Text>().text = GetText("Squad-Nat");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Att").GetComponent<Text>().text = GetText("attacking");
            screen.transform.Find("SquadContainer/PlayerAttrlHeader/Def").GetComponent<Text>().text = GetText("defending");
        }
    }

    public static void TranslateScheduleScreen(GameObject screen)
    {
        screen.transform.Find("Schedule/ScheduleContainer/ScrollView/SchedulePanel/ScheduleRow/Match Report/Image").GetComponent<Text>().text = GetText("MatchReport");
    }

    public static void TranslateSideBar(GameObject screen)
    {

        screen.transform.Find("Menu/Panel/Club/Text").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Menu/Panel/Facilities/Text").GetComponent<Text>().text = GetText("facilities");
        screen.transform.Find("Menu/Panel/Competitions/Text").GetComponent<Text>().text = GetText("competitions");
        screen.transform.Find("Menu/Panel/Transfers/Text").GetComponent<Text>().text = GetText("transfers");
        screen.transform.Find("Menu/Panel/Search/Text").GetComponent<Text>().text = GetText("search");
        screen.transform.Find("Menu/Panel/Shop/Text").GetComponent<Text>().text = GetText("shop");

        screen.transform.Find("ClubTabs/SquadTab/Text").GetComponent<Text>().text = GetText("squad");
        screen.transform.Find("ClubTabs/TacticsTab/Text").GetComponent<Text>().text = GetText("tactics");
        screen.transform.Find("ClubTabs/ScheduleTab/Text").GetComponent<Text>().text = GetText("schedule");
        screen.transform.Find("ClubTabs/ClubTransfersTab/Text").GetComponent<Text>().text = GetText("transfers");
        screen.transform.Find("ClubTabs/FinanceTab/Text").GetComponent<Text>().text = GetText("finances");
        screen.transform.Find("ClubTabs/ManagerTab/Text").GetComponent<Text>().text = GetText("manager");

        screen.transform.Find("OppClubTabs/SquadTab/Text").GetComponent<Text>().text = GetText("squad");
        screen.transform.Find("OppClubTabs/ScheduleTab/Text").GetComponent<Text>().text = GetText("schedule");
        screen.transform.Find("OppClubTabs/ClubTransfersTab/Text").GetComponent<Text>().text = GetText("transfers");
        screen.transform.Find("OppClubTabs/StadiumTab/Text").GetComponent<Text>().text = GetText("stadium");

        screen.transform.Find("FacilitiesTabs/Overview/Text").GetComponent<Text>().text = GetText("overview");
        screen.transform.Find("FacilitiesTabs/Training/Text").GetComponent<Text>().text = GetText("training");
        screen.transform.Find("FacilitiesTabs/Scouting/Text").GetComponent<Text>().text = GetText("scouting");
        screen.transform.Find("FacilitiesTabs/Stadium/Text").GetComponent<Text>().text = GetText("stadium");
        screen.transform.Find("FacilitiesTabs/Youth/Text").GetComponent<Text>().text = GetText("youth");

        screen.transform.Find("CompetitionTabs/LeagueTab/Text").GetComponent<Text>().text = GetText("league");

        screen.transform.Find("TransfersTabs/TransferList/Text").GetComponent<Text>().text = GetText("transfer-list");
        screen.transform.Find("TransfersTabs/LoanList/Text").GetComponent<Text>().text = GetText("loan-list");
        screen.transform.Find("TransfersTabs/ShortList/Text").GetComponent<Text>().text = GetText("short-list");
        screen.transform.Find("TransfersTabs/AllTransfers/Text").GetComponent<Text>().text = GetText("all-transfers");

        screen.transform.Find("ShopTabs/Bundles/Text").GetComponent<Text>().text = GetText("bundles");
        screen.transform.Find("ShopTabs/Cash/Text").GetComponent<Text>().text = GetText("cash");
        screen.transform.Find("ShopTabs/Points/Text").GetComponent<Text>().text = GetText("points");
        screen.transform.Find("ShopTabs/Credits/Text").GetComponent<Text>().text = GetText("upgrades-sm-credits");
        screen.transform.Find("ShopTabs/Spotlight/Text").GetComponent<Text>().text = GetText("spotlight");
        screen.transform.Find("SettingsTabs/Settings/Text").GetComponent<Text>().text = GetText("settings");
        screen.transform.Find("SettingsTabs/SaveTab/Text").GetComponent<Text>().text = GetText("Save-Game");
        screen.transform.Find("SettingsTabs/LoadTab/Text").GetComponent<Text>().text = GetText("Load-Game");
        screen.transform.Find("SettingsTabs/Exit/Text").GetComponent<Text>().text = GetText("exit");


        screen.transform.Find("SearchTabs/SearchPlayer/Text").GetComponent<Text>().text = GetText("player-search");
        screen.transform.Find("SearchTabs/SearchWorld/Text").GetComponent<Text>().text = GetText("world-search");
    }

    public static void TranslateFinancesScreen(GameObject screen)
    {
        screen.transform.Find("FinancePanel/SummaryPanel/Heading/Text").GetComponent<Text>().text = GetText("overview");
        screen.transform.Find("FinancePanel/SummaryPanel/StartingBalance/Title").GetComponent<Text>().text = GetText("starting-balance");
        screen.transform.Find("FinancePanel/SummaryPanel/Income/WeeklyTitle").GetComponent<Text>().text = GetText("weekly-income");
        screen.transform.Find("FinancePanel/SummaryPanel/Outgoings/WeeklyTitle").GetComponent<Text>().text = GetText("weekly-expenditure");
        screen.transform.Find("FinancePanel/SummaryPanel/Balance/CurrentTitle").GetComponent<Text>().text = GetText("current-balance");
        screen.transform.Find("FinancePanel/SummaryPanel/WeeklyBalance/WeeklyTitle").GetComponent<Text>().text = GetText("weekly-balance");
        screen.transform.Find("FinancePanel/SummaryPanel/BuyNowButton/Text").GetComponent<Text>().text = GetText("cash-injection");

        screen.transform.Find("FinancePanel/Income/Heading/Text").GetComponent<Text>().text = GetText("income");
        screen.transform.Find("FinancePanel/Outgoings/Headings/Text").GetComponent<Text>().text = GetText("outgoings");


        screen.transform.Find("FinancePanel/Income/Title/ItemS").GetComponent<Text>().text = GetText("item");
        screen.transform.Find("FinancePanel/Outgoings/Title/ItemS").GetComponent<Text>().text = GetText("item");
        screen.transform.Find("FinancePanel/Income/Title/Season").GetComponent<Text>().text = GetText("gn-Season");
        screen.transform.Find("FinancePanel/Income/Title/Week").GetComponent<Text>().text = GetText("gn-Week");
        screen.transform.Find("FinancePanel/Outgoings/Title/Season").GetComponent<Text>().text = GetText("gn-Season");
        screen.transform.Find("FinancePanel/Outgoings/Title/Week").GetComponent<Text>().text = GetText("gn-Week");

        screen.transform.Find("FinancePanel/Income/Row0/ItemS").GetComponent<Text>().text = GetText("season-tickets");
        screen.transform.Find("FinancePanel/Income/Row1/ItemS").GetComponent<Text>().text = GetText("gate-receipts");
        screen.transform.Find("FinancePanel/Income/Row2/ItemS").GetComponent<Text>().text = GetText("tv-revenue");
        screen.transform.Find("FinancePanel/Income/Row3/ItemS").GetComponent<Text>().text = GetText("sponsor");
        screen.transform.Find("FinancePanel/Income/Row4/ItemS").GetComponent<Text>().text = GetText("merchandise");
        screen.transform.Find("FinancePanel/Income/Row5/ItemS").GetComponent<Text>().text = GetText("transfer-money-in");
        screen.transform.Find("FinancePanel/Income/Row6/ItemS").GetComponent<Text>().text = GetText("cash-injection");
        screen.transform.Find("FinancePanel/Income/Row7/ItemS").GetComponent<Text>().text = GetText("prize-money");
        screen.transform.Find("FinancePanel/Income/Row8/ItemS").GetComponent<Text>().text = GetText("other-income");
        screen.transform.Find("FinancePanel/Income/Total/ItemS").GetComponent<Text>().text = GetText("total-income");

        screen.transform.Find("FinancePanel/Outgoings/Row0/ItemS").GetComponent<Text>().text = GetText("player-wages");
        screen.transform.Find("FinancePanel/Outgoings/Row1/ItemS").GetComponent<Text>().text = GetText("staff-wages");
        screen.transform.Find("FinancePanel/Outgoings/Row2/ItemS").GetComponent<Text>().text = GetText("ground-maintenance");
        screen.transform.Find("FinancePanel/Outgoings/Row3/ItemS").GetComponent<Text>().text = GetText("training-ground");
        screen.transform.Find("FinancePanel/Outgoings/Row4/ItemS").GetComponent<Text>().text = GetText("youth-academy");
        screen.transform.Find("FinancePanel/Outgoings/Row5/ItemS").GetComponent<Text>().text = GetText("transfer-money-out");
        screen.transform.Find("FinancePanel/Outgoings/Row6/ItemS").GetComponent<Text>().text = GetText("administration");
        screen.transform.Find("FinancePanel/Outgoings/Row7/ItemS").GetComponent<Text>().text = GetText("overheads");
        screen.transform.Find("FinancePanel/Outgoings/Row8/ItemS").GetComponent<Text>().text = GetText("other-outgoings");
        screen.transform.Find("FinancePanel/Outgoings/Total/ItemS").GetComponent<Text>().text = GetText("total-expenditure");
    }

    public static void TranslateTrainingScreen(GameObject screen)
    {
        screen.transform.Find("TrainingTreeContainer/Panel/Text").GetComponent<Text>().text = Facilities.GetFaciityName(2);

        screen.transform.Find("TrainingDrillsContainer/Slots/Slot1/EmptySlot/Title").GetComponent<Text>().text = TemplateReplace(GetText("slot-with-number"), new Dictionary<string, string>() { { "Slot Number", "1" } });
        screen.transform.Find("TrainingDrillsContainer/Slots/Slot2/EmptySlot/Title").GetComponent<Text>().text = TemplateReplace(GetText("slot-with-number"), new Dictionary<string, string>() { { "Slot Number", "2" } });
        screen.transform.Find("TrainingDrillsContainer/Slots/Slot3/EmptySlot/Title").GetComponent<Text>().text = TemplateReplace(GetText("slot-with-number"), new Dictionary<string, string>() { { "Slot Number", "3" } });
        screen.transform.Find("TrainingDrillsContainer/Slots/Slot4/EmptySlot/Title").GetComponent<Text>().text = TemplateReplace(GetText("slot-with-number"), new Dictionary<string, string>() { { "Slot Number", "4" } });
    }

    public static void TranslateYouthScreen(GameObject screen)
    {
        screen.transform.Find("TreeContainer/Panel/Text").GetComponent<Text>().text = Facilities.GetFaciityName(1);
    }

    public static void TranslateScoutScreen(GameObject screen)
    {
        screen.transform.Find("TrainingTreeContainer/Panel/Text").GetComponent<Text>().text = Facilities.GetFaciityName(4);

        screen.transform.Find("ScoutAssignments/Scouts/Header/Text").GetComponent<Text>().text = GetText("your-scouts");
        screen.transform.Find("ScoutAssignments/Scouts/ScoutList/HelperRow/AssignBtn/Text").GetComponent<Text>().text = GetText("scout-assign");
    }

    public static void TranslateFacilitiesScreen(GameObject screen)
    {
        screen.transform.Find("Container/ManagerHeading/ManagerLevelText").GetComponent<Text>().text = GetText("manager-level").ToUpper();
        screen.transform.Find("Container/ManagerHeading/Pointsavailable").GetComponent<Text>().text = GetText("club-points-available").ToUpper();
        screen.transform.Find("Container/ManagerHeading/Pointsspent").GetComponent<Text>().text = GetText("club-points-spent").ToUpper();
        screen.transform.Find("Container/FacilitiesContainer/TrainingContainer/TitleBox/Title").GetComponent<Text>().text = Facilities.GetFaciityName(2).ToUpper();
        screen.transform.Find("Container/FacilitiesContainer/TrainingContainer/Button/Text").GetComponent<Text>().text = GetText("assign-points");
        screen.transform.Find("Container/FacilitiesContainer/StadiumContainer/TitleBox/Title").GetComponent<Text>().text = Facilities.GetFaciityName(0).ToUpper();
        screen.transform.Find("Container/FacilitiesContainer/StadiumContainer/Button/Text").GetComponent<Text>().text = GetText("assign-points");
        screen.transform.Find("Container/FacilitiesContainer/ScoutContainer/TitleBox/Title").GetComponent<Text>().text = Facilities.GetFaciityName(4).ToUpper();
        screen.transform.Find("Container/FacilitiesContainer/ScoutContainer/Button/Text").GetComponent<Text>().text = GetText("assign-points");
        screen.transform.Find("Container/FacilitiesContainer/YouthContainer/TitleBox/Title").GetComponent<Text>().text = Facilities.GetFaciityName(1).ToUpper();
        screen.transform.Find("Container/FacilitiesContainer/YouthContainer/Button/Text").GetComponent<Text>().text = GetText("assign-points");
    }

    public static void TranslateTacticsScreen(GameObject screen)
    {
        if (Game.isDesktop)
        {
            screen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = GetText("Squad-LineUp");

            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = GetText("inst-tacklingstyle");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = GetText("inst-passingstyleid");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = GetText("inst-tempoid");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = GetText("inst-mentality");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = GetText("inst-attackingstyle");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = GetText("inst-pressingid");

            screen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = GetText("inst-captain");
            screen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = GetText("inst-penaltytaker");
            screen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = GetText("inst-deadballtaker");
            screen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = GetText("inst-cornertaker");
            screen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = GetText("inst-playmaker");

            screen.transform.Find("TacticsBG/SubTitle/Text").GetComponent<Text>().text = GetText("Squad-Substitutes");
            screen.transform.Find("SquadContainer/SquadTitle/Text").GetComponent<Text>().text = GetText("Squad-Squad");
            screen.transform.Find("AutoPickButton/Text").GetComponent<Text>().text = GetText("auto-pick");
        }
        else
        {
            screen.transform.Find("TacticsBG/Starting11/Text").GetComponent<Text>().text = GetText("Squad-LineUp");

            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Text").GetComponent<Text>().text = GetText("inst-tacklingstyle");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/PassingStyle/Text").GetComponent<Text>().text = GetText("inst-passingstyleid");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Tempo/Text").GetComponent<Text>().text = GetText("inst-tempoid");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Mentality/Text").GetComponent<Text>().text = GetText("inst-mentality");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Attacking Style/Text").GetComponent<Text>().text = GetText("inst-attackingstyle");
            screen.transform.Find("TeamInstructions/Content/TeamInstrPanel/Pressing/Text").GetComponent<Text>().text = GetText("inst-pressingid");

            screen.transform.Find("PlayerInstructions/Content/Captain/Text").GetComponent<Text>().text = GetText("inst-captain");
            screen.transform.Find("PlayerInstructions/Content/PenaltyTaker/Text").GetComponent<Text>().text = GetText("inst-penaltytaker");
            screen.transform.Find("PlayerInstructions/Content/FreeKicks/Text").GetComponent<Text>().text = GetText("inst-deadballtaker");
            screen.transform.Find("PlayerInstructions/Content/CornerTaker/Text").GetComponent<Text>().text = GetText("inst-cornertaker");
            screen.transform.Find("PlayerInstructions/Content/playmaker/Text").GetComponent<Text>().text = GetText("inst-playmaker");

            screen.transform.Find("SquadContainer/SubTitle/Text").GetComponent<Text>().text = GetText("Squad-Substitutes");
            screen.transform.Find("SquadContainer/SquadTitle/Text").GetComponent<Text>().text = GetText("Squad-Squad");
            screen.transform.Find("TeamChemistry/Heading").GetComponent<Text>().text = GetText("team-chemistry");
            screen.transform.Find("AutoPickButton/Text").GetComponent<Text>().text = GetText("auto-pick");
        }
    }

    public static void TranslateTopBar(GameObject screen)
    {
        screen.transform.Find("ContinueBtn/Continue").GetComponent<Text>().text = GetText("continue");
    }

    public static void TranslateSplashScreen(GameObject screen)
    {
        screen.transform.Find("BackPanel/NewGameButton/Text").GetComponent<Text>().text = GetText("ctrl-1");
        screen.transform.Find("BackPanel/LoadGameButton/Text").GetComponent<Text>().text = GetText("Load-Game");
        screen.transform.Find("BackPanel/ContinuePanel/ContinueGameButton/Text").GetComponent<Text>().text = GetText("continue");
    }

    public static void TranslateClubTransfersScreen(GameObject screen)
    {
        screen.transform.Find("ClubTransferButtons/TransfersIn/text").GetComponent<Text>().text = GetText("transfers-in");
        screen.transform.Find("ClubTransferButtons/TransfersOut/text").GetComponent<Text>().text = GetText("transfers-out");
        screen.transform.Find("ClubTransferButtons/LoansIn/text").GetComponent<Text>().text = GetText("loans-in");
        screen.transform.Find("ClubTransferButtons/LoansOut/text").GetComponent<Text>().text = GetText("loans-out");

        screen.transform.Find("TransfersInContainer/ScrollView/TransferPanel/NoPlayerInfo/PlayerContent/PlayerName").GetComponent<Text>().text = GetText("no-players");
        screen.transform.Find("TransfersOutContainer/ScrollView/TransferPanel/NoPlayerInfo/PlayerContent/PlayerName").GetComponent<Text>().text = GetText("no-players");
        screen.transform.Find("LoanInContainer/ScrollView/TransferPanel/NoPlayerInfo/PlayerContent/PlayerName").GetComponent<Text>().text = GetText("no-players");
        screen.transform.Find("LoanOutContainer/ScrollView/TransferPanel/NoPlayerInfo/PlayerContent/PlayerName").GetComponent<Text>().text = GetText("no-players");

        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/Nation").GetComponent<Text>().text = GetText("Squad-Nat");
        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/ClubToFrom").GetComponent<Text>().text = GetText("club-from");
        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/Age").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("TransfersInContainer/PlayerStatslHeader/Value").GetComponent<Text>().text = GetText("Squad-Value");

        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/Nation").GetComponent<Text>().text = GetText("Squad-Nat");
        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/ClubToFrom").GetComponent<Text>().text = GetText("club-to");
        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/Age").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("TransfersOutContainer/PlayerStatslHeader/Value").GetComponent<Text>().text = GetText("Squad-Value");

        screen.transform.Find("LoanInContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("LoanInContainer/PlayerStatslHeader/Nation").GetComponent<Text>().text = GetText("Squad-Nat");
        screen.transform.Find("LoanInContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("LoanInContainer/PlayerStatslHeader/ClubToFrom").GetComponent<Text>().text = GetText("club-from");
        screen.transform.Find("LoanInContainer/PlayerStatslHeader/Age").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("LoanInContainer/PlayerStatslHeader/Value").GetComponent<Text>().text = GetText("Squad-Value");

        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/Pos").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/Nation").GetComponent<Text>().text = GetText("Squad-Nat");
        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/Name").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/ClubToFrom").GetComponent<Text>().text = GetText("club-to");
        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/Age").GetComponent<Text>().text = GetText("Squad-Age");
        screen.transform.Find("LoanOutContainer/PlayerStatslHeader/Value").GetComponent<Text>().text = GetText("Squad-Value");
    }


    public static void TranslateTransferScreen(GameObject screen)
    {
        screen.transform.Find("Container/TransferListHeader/PlayerPos/Text").GetComponent<Text>().text = GetText("Squad-Position");
        screen.transform.Find("Container/TransferListHeader/PlayerName/Text").GetComponent<Text>().text = GetText("Squad-Name");
        screen.transform.Find("Container/TransferListHeader/Club/Text").GetComponent<Text>().text = GetText("Squad-Club");
        screen.transform.Find("Container/TransferListHeader/Value/Text").GetComponent<Text>().text = GetText("Squad-Value");
    }

}
