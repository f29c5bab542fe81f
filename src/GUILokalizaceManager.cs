/*
 * Turns each UI message into the text for one chosen language. Awake picks that language once and
 * stores it in the static soucasnyJazyk: it uses a saved PlayerPrefs index into systemovyJazyk if
 * there is one, and otherwise the editor debug language or the device language. Awake then calls
 * Proved on each entry of autoProvedInit. Each Lokalizace method fills a Preklady struct with
 * seven strings and hands it to VratPreklad. VratPreklad returns the string for soucasnyJazyk only
 * when that language is listed in systemovyJazyk, and falls back to English otherwise.
 * diakritikaFont switches the Spanish and Portuguese texts between accented and plain spellings,
 * and levelJmeno switches four messages between level and mission wording.
 */
using UnityEngine;

public class GUILokalizaceManager : MonoBehaviour
{
	/// <summary>
	/// Chooses the noun used by the four LM messages: Level (0) gives the level texts and Mission
	/// (1) gives the mission texts in each method's switch.
	/// </summary>
	public enum LevelJmeno
	{
		Level = 0,
		Mission = 1
	}

	[Header("Nastaveni")]
	[Tooltip("Jaky nazev je pro levely ( Level(s), Mission(s) )")]
	public LevelJmeno levelJmeno;
	[Tooltip("Jestli muzu pouzit hacky, carky")]
	public bool diakritikaFont;
	[Tooltip("Jazyk ktery se bude zobrazovat v dialozich a ve skriptech")]
	[Space]
	public SystemLanguage[] systemovyJazyk;
	[Space]
	[Tooltip("Musim tady mit vsechny co jsou v initu a chci u nich Auto Proved (oba volaji provadeni v initu)")]
	public GUILokalizaceText[] autoProvedInit;
	[Space]
	[Multiline(3)]
	public string poznamky = string.Empty;
	[Space]
	public SystemLanguage debugJazyk = SystemLanguage.English;

	/// <summary>
	/// Static, so every instance and every caller shares one value. It is assigned only in Awake.
	/// Until Awake runs it holds the enum's default value, and VratPreklad then returns English
	/// unless that default happens to be listed.
	/// </summary>
	public static SystemLanguage  soucasnyJazyk;

	/// <summary>
	/// Set in Awake to the instance that woke last, so with several managers in a scene the last
	/// Awake wins.
	/// </summary>
	public static GUILokalizaceManager instance;
	

	/// <summary>
	/// Reports whether the current language is any of the three Chinese values. It reads
	/// soucasnyJazyk directly, so it can be true even when Chinese is absent from systemovyJazyk
	/// and VratPreklad would return English.
	/// </summary>
	public bool CinskyJazyk
	{
		get
		{
			if(soucasnyJazyk == SystemLanguage.ChineseSimplified || soucasnyJazyk == SystemLanguage.ChineseTraditional || soucasnyJazyk == SystemLanguage.Chinese)
			{
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// The struct is declared without new, so C# definite assignment only lets it be passed once
	/// all seven fields are set. Adding a field to Preklady therefore forces an assignment in each
	/// method written this way. The methods that start with new Preklady() would instead leave the
	/// new field null.
	/// </summary>
	public string LokalizaceSelfpromoLoading()
	{
		Preklady preklady;

		preklady.EN = "LOADING";//ok
		preklady.SK = "NAHRAVAM";//ok
		preklady.CZ = "NAHRAVAM";//ok
		preklady.CN = "載入中";//ok
		preklady.SP = "CARGANDO";//ok
		preklady.PT = "CARREGANDO";//ok
		preklady.JP = "読み込み中";//ok

		return VratPreklad(preklady);
	}
	public string LokalizaceSelfpromoNoInternet()
	{
		Preklady preklady;
		
		preklady.EN = "NO INTERNET CONNECTION";//ok
		preklady.SK = "INTERNET NIEJE DOSTUPNY";//ok
		preklady.CZ = "INTERNET NENI DOSTUPNY";//ok
		preklady.CN = "没有网络连接";//ok
		preklady.SP = "SIN CONEXION A INTERNET";//ok
		preklady.PT = "SEM CONEXAO A INTERNET";//ok
		preklady.JP = "インターネット接続なし";//ok
		
		return VratPreklad(preklady);
	}
	public string LokalizaceSelfpromoServerUnavailable()
	{
		Preklady preklady;
		
		preklady.EN = "SERVER IS UNAVAILABLE";//ok
		preklady.SK = "SERVER NIEJE DOSTUPNY";//ok
		preklady.CZ = "SERVER NENI DOSTUPNY";//ok
		preklady.CN = "服务器无法使用";//ok
		preklady.SP = "SERVIDOR NO ESTA DISPONIBLE";//ok
		preklady.PT = "O SERVIDOR NAO ESTA DISPONIVEL";//ok
		preklady.JP = "サーバーは使用できません";//ok
		
		return VratPreklad(preklady);
	}

	public string LokalizaceZarizeniNeniPodporovano()
	{
		Preklady preklady;
		
		preklady.EN = "Your device is not supported.";//ok
		preklady.SK = "Vase zariadenie nie je podporovane";//ok
		preklady.CZ = "Vase zarizeni neni podporovano";//ok
		preklady.CN = "您的设备不受支持。";//ok
		preklady.SP = "Tu dispositivo no es soportado.";//ok
		preklady.PT = "Seu dispositivo não é suportado.";//ok
		preklady.JP = "お使いの端末ではサポートされていません。";//ok
		
		return VratPreklad(preklady);
	}


	public string LokalizaceNeniPodporovanVRMode(string vrJmeno)
	{
		Preklady preklady;

		// A null vrJmeno concatenates as an empty string. For example, "Cardboard" would give
		// "Cardboard IS NOT SUPPORTED ON THIS DEVICE." followed by a blank line and the second
		// sentence.
		preklady.EN = vrJmeno + " IS NOT SUPPORTED ON THIS DEVICE.\n\nCHOOSE ANOTHER VR MODE.";//ok
		preklady.SK = vrJmeno + " NIE JE PODPOROVANY NA TOMTO ZARIADENI.\n\nVYBERTE INY VR MOD."; //ok
		preklady.CZ = vrJmeno + " NENI PODPOROVANY NA TOMTO ZARIZENI.\n\nVYBER JINY VR MOD."; //ok
		preklady.CN = vrJmeno + " 不支持此设备。.\n\n选择另一种VR模式."; //ok
		preklady.SP = vrJmeno + " NO ES APOYADO EN ESTE DISPOSITIVO.\n\nELIJA OTRO MODO DE VR.";//ok
		preklady.PT = vrJmeno + " NÃO É SUPORTADO NESTE DISPOSITIVO.\n\nESCOLHA OUTRO MODO VR.";//ok
		// Unlike the other languages, Japanese places the name in the middle of the sentence
		// rather than at the start.
		preklady.JP = "お使いの端末は" + vrJmeno + "に対応していません。\n\n他のVRモードを選択してください。";//ok

		return VratPreklad(preklady);
	}

	public string LokalizaceTroubleVR()
	{
		Preklady preklady;
		
		// The color tags use Unity rich-text markup, so the label showing this text must have rich
		// text enabled for them to render as color.
		preklady.EN = "If you have any\ntrouble\nwith <color=red>VR</color>, try the\n<color=red>SAFE MODE</color>."; //ok
		preklady.SK = "Ak mate problem\ns rezimom <color=red>VR</color>,\nskuste <color=red>SAFE MODE</color>";
		preklady.CZ = "Pokud mate problem\ns <color=red>VR</color> modem,\nvyzkousejte <color=red>SAFE MODE</color>";
		preklady.CN = "如果您对颜色有任何\n问题或不适\n <color=red>VR</color>，请尝试\n<color=red>安全模式</color>";

		// The Spanish and Portuguese versions carry no color tags or line breaks, so they render
		// as one uncolored sentence.
		if(diakritikaFont)
		{
			preklady.SP = "Si tiene algún problema con la realidad virtual, pruebe el modo seguro.";
			preklady.PT = "Se você tiver algum problema com a realidade virtual, tente o modo de segurança.";
		}
		else
		{
			preklady.SP = "Si tiene algun problema con la realidad virtual, pruebe el modo seguro.";
			preklady.PT = "Se voce tiver algum problema com a realidade virtual, tente o modo de seguranca."; //ok
		}

		preklady.JP = "もし何かしら\n問題\nが<color=red>VR</color>にある場合、\n<color=red>セーフモード</color>をご利用ください";
		
		return VratPreklad(preklady);
	}

	public string LokalizacePotrebujesGamepad()
	{
		Preklady preklady;
		
		preklady.EN = "YOU NEED SOME\nCONTROLLER (GAMEPAD)!"; //ok
		preklady.SK = "POTREBUJES OVLADAC\n(GAMEPAD)"; //ok
		preklady.CZ = "POTREBUJES OVLADAC\n(GAMEPAD)"; //ok
		preklady.CN = "您需要可以操控的设备（如手柄）！"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "NECESITAS ALGÚN GAMEPAD!";
			preklady.PT = "VOCÊ PRECISA DE ALGUM GAMEPAD!";
		}
		else
		{
			preklady.SP = "NECESITAS ALGUN GAMEPAD!";
			preklady.PT = "VOCE PRECISA DE ALGUM GAMEPAD!";
		}

		preklady.JP = "コントローラー(ゲームパッド)が必要です!";

		return VratPreklad(preklady);
	}

	public string LokalizacePotrebujesGyroscope()
	{
		Preklady preklady;
		
		// The English and Japanese texts also mention that only an accelerometer is present. The
		// Slovak and Czech texts are shorter and say just that a gyroscope is needed.
		preklady.EN = "YOU NEED DEVICE WITH <color=red>GYROSCOPE</color>!\n\nYOU HAVE ONLY ACCELEROMETER"; //ok
		preklady.SK = "POTREBUJES GYROSCOPE"; //ok
		preklady.CZ = "POTREBUJES GYROSCOPE"; //ok
		preklady.CN = "您需要一个带陀螺仪的设备"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "¡NECESITA DISPOSITIVO CON GIROSCOPIO!";
			preklady.PT = "PRECISA DE DISPOSITIVO COM GIROSCOPE!";
		}
		else
		{
			preklady.SP = "¡NECESITA DISPOSITIVO CON GIROSCOPIO!";
			preklady.PT = "PRECISA DE DISPOSITIVO COM GIROSCOPE!";
		}

		preklady.JP = "<color=red>ジャイロセンサー</color>搭載のデバイスが必要です!\n\n現在、加速度センサーのみ搭載されています";
		
		return VratPreklad(preklady);
	}

	/// <summary>
	/// uhel is inserted as given, so the caller formats the angle. For example, uhel "90" produces
	/// "(ROTATE 90°)!" in English and "O 90 STUPNU" in Czech.
	/// </summary>
	public string LokalizaceLandscapeLeft(string uhel)
	{
		Preklady preklady;
		
		preklady.EN = "DEVICE HAS TO BE IN THE LANDSCAPE LEFT MODE!\n(ROTATE " + uhel + "°)!"; //ok
		preklady.SK = "ZARIAZENIE MUSI BYT OTOCENO DOLAVA O " + uhel + " STUPNU"; //ok
		preklady.CZ = "ZARIZENI MUSI BYT OTOCENO DOLEVA O " + uhel + " STUPNU"; //ok
		preklady.CN = "设备必须处于向左横置\n（请旋转" + uhel + "°）"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "EL DISPOSITIVO TIENE QUE ESTAR EN EL MODO LANDSCAPE LEFT (" + uhel + "°)";
			preklady.PT = "O DISPOSITIVO DEVE ESTAR NO MODO ESQUERDO DE PAISAGEM (" + uhel + "°)";
		}
		else
		{
			preklady.SP = "EL DISPOSITIVO TIENE QUE ESTAR EN EL MODO LANDSCAPE LEFT (" + uhel + "°)";
			preklady.PT = "O DISPOSITIVO DEVE ESTAR NO MODO ESQUERDO DE PAISAGEM (" + uhel + "°)"; //ok
		}

		preklady.JP = "デバイスをランドスケープレフトモードにして下さい!\n(回転 " + uhel + "°)!";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceLandscapeRight(string uhel)
	{
		Preklady preklady;
		
		preklady.EN = "DEVICE HAS TO BE IN THE LANDSCAPE RIGHT MODE!\n(ROTATE " + uhel + "°)!"; //ok
		preklady.SK = "ZARIAZENIE MUSI BYT OTOCENO DOPRAVA O " + uhel + " STUPNU"; //ok
		preklady.CZ = "ZARIZENI MUSI BYT OTOCENO DOPRAVA O " + uhel + " STUPNU"; //ok
		preklady.CN = "设备必须处于向右横置\n（请旋转" + uhel + "°）"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "EL DISPOSITIVO TIENE QUE ESTAR EN EL MODO LANDSCAPE RIGHT (" + uhel + "°)";
			preklady.PT = "O DISPOSITIVO TEM QUE ESTAR NO MODO DIREITO DE PAISAGEM (" + uhel + "°)";
		}
		else
		{
			preklady.SP = "EL DISPOSITIVO TIENE QUE ESTAR EN EL MODO LANDSCAPE RIGHT (" + uhel + "°)";
			preklady.PT = "O DISPOSITIVO TEM QUE ESTAR NO MODO DIREITO DE PAISAGEM (" + uhel + "°)";
		}

		preklady.JP = "デバイスをランドスケープライトモードにして下さい！\n(回転 " + uhel + "°)!";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceVarovaniBezGyra()
	{
		Preklady preklady;
		
		// Double line breaks split the message into three paragraphs, and the middle one is
		// colored red through rich text.
		preklady.EN = "YOU NEED DEVICE WITH GYROSCOPE\n\n<color=red>VR COULD NOT BE ACTIVATED</color>\n\nYOU CAN STILL PLAY IN 2D MODE"; //ok
		preklady.SK = "POTREBUJES GYROSKOP\n\n<color=red>VR NEMOZE BYT AKTIVOVANA</color>\n\nMOZES HRAT VE 2D MODU"; //ok
		preklady.CZ = "POTREBUJES GYROSKOP\n\n<color=red>VR NEMUZE BYT AKTIVOVANO</color>\n\nMUZES HRAT VE 2D MODU"; //ok
		preklady.CN = "你需要一个拥有陀螺仪的设备\n\n<color=red>VR无法启动</color>\n\n您仍然可以在2D模式下进行游戏"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "NECESITA DISPOSITIVO CON GIROSCOPIO\n\n<color=red>VR NO PUEDE ACTIVARSE</color>\n\nTODAVÍA PUEDES JUGAR EN MODO 2D";
			preklady.PT = "PRECISA DE DISPOSITIVO COM GIROSCOPE\n\n<color=red>VR NÃO PODE SER ATIVADO</color>\n\nADDAVY VOCÊ PODE JOGAR NO MODO 2D";
		}
		else
		{
			preklady.SP = "NECESITA DISPOSITIVO CON GIROSCOPIO\n\n<color=red>VR NO PUEDE ACTIVARSE</color>\n\nTODAVIA PUEDES JUGAR EN MODO 2D";
			preklady.PT = "PRECISA DE DISPOSITIVO COM GIROSCOPE\n\n<color=red>VR NAO PODE SER ATIVADO</color>\n\nADDAVY VOCE PODE JOGAR NO MODO 2D"; //ok
		}

		preklady.JP = "ジャイロセンサー搭載のデバイスが必要です\n\n<color=red>VRを有効にできませんでした</color>\n\n2Dモードでプレイができます";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceHrac()
	{
		Preklady preklady;
		
		preklady.EN = "Player"; //ok
		preklady.SK = "Hrac"; //ok
		preklady.CZ = "Hrac"; //ok
		preklady.CN = "玩家"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "Jugador";
			preklady.PT = "Jogador";
		}
		else
		{
			preklady.SP = "Jugador";
			preklady.PT = "Jogador"; //ok
		}

		preklady.JP = "プレイヤー";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceRestart()
	{
		Preklady preklady;
		
		preklady.EN = "Application will be restarted"; //ok
		preklady.SK = "Aplikacia sa restartuje"; //ok
		preklady.CZ = "Aplikace bude restartovana"; //ok
		preklady.CN = "应用程序将会重启"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "La aplicación se reiniciará";
			preklady.PT = "O aplicativo será reiniciado";
		}
		else
		{
			preklady.SP = "La aplicacion se reiniciara";
			preklady.PT = "O aplicativo sera reiniciado"; //ok
		}
		
		preklady.JP = "アプリケーションが再起動されます";
		
		return VratPreklad(preklady);
	}

	/// <summary>
	/// Starts from new Preklady(), so every field is null until a case assigns it. A levelJmeno
	/// value outside Level and Mission matches no case, leaving all fields null, and the method
	/// then returns null in every language.
	/// </summary>
	public string LokalizaceLMVseMusiBytDohrano()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		// Each case fills all seven languages, so whichever branch runs, VratPreklad never sees a
		// null field for a valid enum value.
		switch(levelJmeno)
		{
		case LevelJmeno.Level:
			preklady.EN = "YOU HAVE TO COMPLETE\nALL LEVELS"; //ok
			preklady.SK = "MUSITE SPLNIT\nVSETKY UROVNE"; //ok
			preklady.CZ = "MUSITE DOKONCIT\nVSECHNY UROVNE"; //ok
			preklady.CN = "您必须完成\n所有的关卡"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "TIENES QUE COMPLETAR\nTODOS LOS NIVELES";
				preklady.PT = "VOCÊ TEM QUE COMPLETAR\nTODOS OS NÍVEIS";
			}
			else
			{
				preklady.SP = "TIENES QUE COMPLETAR\nTODOS LOS NIVELES";
				preklady.PT = "VOCE TEM QUE COMPLETAR\nTODOS OS NIVEIS"; //ok
			}

			preklady.JP = "すべてのレベルを\nコンプリートしてください";
			break;
		case LevelJmeno.Mission:
			preklady.EN = "YOU HAVE TO COMPLETE\nALL MISSIONS"; //ok
			preklady.SK = "MUSITE SPLNIT\nVSETKY MISE"; //ok
			preklady.CZ = "MUSITE DOKONCIT\nVSECHNY MISIE"; //ok
			preklady.CN = "您必须完成\n所有的任务"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "TIENES QUE COMPLETAR\nTODOS LOS MISIONES";
				preklady.PT = "VOCÊ TEM QUE COMPLETAR\nTODAS AS MISSÕES";
			}
			else
			{
				preklady.SP = "TIENES QUE COMPLETAR\nTODOS LOS MISIONES";
				preklady.PT = "VOCE TEM QUE COMPLETAR\nTODAS AS MISSOES"; //ok
			}

			preklady.JP = "すべてのミッションを\nコンプリートしてください";
			break;
		}
		
		return VratPreklad(preklady);
	}
	/// <summary>
	/// Follows the same switch pattern as LokalizaceLMVseMusiBytDohrano. The Chinese text is the
	/// same in both cases.
	/// </summary>
	public string LokalizaceLMRewardOdemknuti()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		switch(levelJmeno)
		{
		case LevelJmeno.Level:
			preklady.EN = "LEVEL IS\nUNLOCKED NOW"; //ok
			preklady.SK = "LEVEL JE ODOMKNUTY"; //ok
			preklady.CZ = "LEVEL JE ODEMCEN"; //ok
			preklady.CN = "关卡\n现已解锁"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "EL NIVEL SE\nDESBLOQUEA AHORA";
				preklady.PT = "O NÍVEL ESTÁ\nDESLOCADO AGORA";
			}
			else
			{
				preklady.SP = "EL NIVEL SE\nDESBLOQUEA AHORA";
				preklady.PT = "O NIVEL ESTA\nDESLOCADO AGORA"; //ok
			}

			preklady.JP = "レベルが\nアンロックされました";
			break;
		case LevelJmeno.Mission:
			preklady.EN = "MISSION IS\nUNLOCKED NOW"; //ok
			preklady.SK = "MISIA JE ODOMKNUTA"; //ok
			preklady.CZ = "MISE JE ODEMCENA"; //ok
			preklady.CN = "关卡\n现已解锁"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "LA MISION ES\nDESBLOQUEADA AHORA";
				preklady.PT = "A MISSÃO É\nDESBLOQUEADA AGORA";
			}
			else
			{
				preklady.SP = "LA MISION ES\nDESBLOQUEADA AHORA";
				preklady.PT = "A MISSAO E\nDESBLOQUEADA AGORA"; //ok
			}

			preklady.JP = "ミッションが\nアンロックされました";
			break;
		}
		
		return VratPreklad(preklady);
	}
	/// <summary>
	/// Follows the same switch pattern. Only the Level/Mission noun differs between the cases in
	/// each language.
	/// </summary>
	public string LokalizaceLMLevelZamcen()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		switch(levelJmeno)
		{
		case LevelJmeno.Level:
			preklady.EN = "LEVEL IS\nLOCKED ELSE"; //ok
			preklady.SK = "LEVEL JE ZAMKNUTY"; //ok
			preklady.CZ = "LEVEL JE ZAMCEN"; //ok
			preklady.CN = "关卡\n尚未解锁"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "EL NIVEL\nESTÁ BLOQUEADO";
				preklady.PT = "O NÍVEL\nESTÁ BLOQUEADO";
			}
			else
			{
				preklady.SP = "EL NIVEL\nESTA BLOQUEADO";
				preklady.PT = "O NIVEL\nESTA BLOQUEADO"; //ok
			}

			preklady.JP = "レベルは\nロックされています";
			break;
		case LevelJmeno.Mission:
			preklady.EN = "MISSION IS\nLOCKED ELSE"; //ok
			preklady.SK = "MISIA JE ZAMKNUTA"; //ok
			preklady.CZ = "MISE JE ZAMCENA"; //ok
			preklady.CN = "任务\n尚未解锁"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "LA MISION\nESTÁ BLOQUEADO";
				preklady.PT = "A MISSÃO\nESTÁ BLOQUEADA";
			}
			else
			{
				preklady.SP = "LA MISION\nESTA BLOQUEADO";
				preklady.PT = "A MISSAO\nESTA BLOQUEADA"; //ok
			}

			preklady.JP = "ミッションは\nロックされています";
			break;
		}
		
		return VratPreklad(preklady);
	}
	/// <summary>
	/// Follows the same switch pattern. The Spanish and Portuguese fields hold the same wording in
	/// both diakritikaFont branches except for the accent on ESTÁ.
	/// </summary>
	public string LokalizaceLMLevelZamcenVR()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		switch(levelJmeno)
		{
		case LevelJmeno.Level:
			preklady.EN = "LEVEL IS LOCKED ELSE\nSWITCH TO NON-VR MODE\nAND WATCH AD"; //ok
			preklady.SK = "LEVEL JE ZAMKNUTY\nVYPNETE VR MOD\nA ZKOUKNETE REKLAMU"; //ok
			preklady.CZ = "LEVEL JE ZAMCEN\nVYPNETE VR MOD\nA ZKOUKNETE REKLAMU"; //ok
			preklady.CN = "关卡尚未解锁\n退出VR模式\n并且观看广告"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "EL NIVEL ESTÁ BLOQUEADO, CAMBIAR AL MODO NO VR Y VER EL ANUNCIO";
				preklady.PT = "EL NIVEL ESTÁ BLOQUEADO, MODO CAMBIAR AL NO VR Y VER EL ANUNCIO";
			}
			else
			{
				preklady.SP = "EL NIVEL ESTA BLOQUEADO, CAMBIAR AL MODO NO VR Y VER EL ANUNCIO";
				preklady.PT = "EL NIVEL ESTA BLOQUEADO, MODO CAMBIAR AL NO VR Y VER EL ANUNCIO"; //ok
			}

			preklady.JP = "レベルはロックされています\nVRなしモードに変更して\n広告を見ましょう";
			break;
		case LevelJmeno.Mission:
			preklady.EN = "MISSION IS LOCKED ELSE\nSWITCH TO NON-VR MODE\nAND WATCH AD"; //ok
			preklady.SK = "MISIA JE ZAMKNUTA\nVYPNETE VR MOD\nA ZKOUKNETE REKLAMU"; //ok
			preklady.CZ = "MISE JE ZAMCENA\nVYPNETE VR MOD\nA ZKOUKNETE REKLAMU"; //ok
			preklady.CN = "关卡尚未解锁\n退出VR模式\n并且观看广告"; //ok

			if(diakritikaFont)
			{
				preklady.SP = "LA MISION ESTÁ BLOQUEADO, CAMBIAR AL MODO NO VR Y VER EL ANUNCIO";
				preklady.PT = "LA MISION ESTÁ BLOQUEADO, MODO CAMBIAR AL NO VR Y VER EL ANUNCIO";
			}
			else
			{
				preklady.SP = "LA MISION ESTA BLOQUEADO, CAMBIAR AL MODO NO VR Y VER EL ANUNCIO";
				preklady.PT = "LA MISION ESTA BLOQUEADO, MODO CAMBIAR AL NO VR Y VER EL ANUNCIO"; //ok
			}

			preklady.JP = "ミッションはロックされています\nVRなしモードに変更して\n広告を見ましょう";
			break;
		}
		
		return VratPreklad(preklady);
	}

	/// <summary>
	/// All seven fields are assigned, so initializing with new Preklady() has no effect on the
	/// returned text here.
	/// </summary>
	public string LokalizaceProgressReset()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "PROGRESS RESETED"; //ok
		preklady.SK = "POSTUP RESETOVAN"; //ok
		preklady.CZ = "POSTUP RESETOVAN"; //ok
		preklady.CN = "进度重新设置"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "PROGRESO RESETEADO";
			preklady.PT = "PROGRESSO REINICIADO";
		}
		else
		{
			preklady.SP = "PROGRESO RESETEADO";
			preklady.PT = "PROGRESSO REINICIADO"; //ok
		}

		preklady.JP = "進行状況がリセットされました";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceEPAktivni()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		// Green marks the enabled state here, while the matching deactivated message uses red.
		preklady.EN = "VIDEO\nRECORDING\n<color=green>ACTIVATED</color>"; //ok
		preklady.SK = "NAHRAVANIE\nVIDEA JE\n<color=green>AKTIVOVANE</color>"; //ok
		preklady.CZ = "NAHRAVANI\nVIDEA JE\n<color=green>AKTIVOVANO</color>"; //ok
		preklady.CN = "视频\n记录\n<color=green>激活</color>"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "GRABACION DE\nVIDEO\n<color=green>ACTIVADA</color>";
			preklady.PT = "GRAVAÇÃO DE\nVÍDEO\n<color=green>ATIVO</color>";
		}
		else
		{
			preklady.SP = "GRABACION DE\nVIDEO\n<color=green>ACTIVADA</color>";
			preklady.PT = "GRAVACAO DE\nVIDEO\n<color=green>ATIVO</color>"; //ok
		}

		preklady.JP = "ビデオ\n録画が\n<color=green>有効</color>です";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceEPDeaktivni()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "VIDEO\nRECORDING\n<color=red>DEACTIVATED</color>"; //ok
		preklady.SK = "NAHRAVANIE\nVIDEA JE\n<color=red>DEAKTIVOVANO</color>"; //ok
		preklady.CZ = "NAHRAVANI\nVIDEA JE\n<color=red>DEAKTIVOVANO</color>"; //ok
		preklady.CN = "视频\n记录\n<color=red>停用</color>"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "GRABACION DE\nVIDEO\n<color=red>DESACTIVADA</color>";
			preklady.PT = "GRAVAÇÃO DE\nVÍDEO\n<color=red>DESATIVADO</color>";
		}
		else
		{
			preklady.SP = "GRABACION DE\nVIDEO\n<color=red>DESACTIVADA</color>";
			preklady.PT = "GRAVACAO DE\nVIDEO\n<color=red>DESATIVADO</color>"; //ok
		}

		preklady.JP = "ビデオ\n録画が\n<color=red>無効</color>です";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceEPMusisZapnout()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "YOU HAVE TO <color=green>ACTIVATE</color> RECORD VIDEO IN THE OPTIONS"; //ok
		preklady.SK = "MUSITE <color=green>AKTIVOVAT</color> ZAZNAM VIDEA V NASTAVENIE"; //ok
		preklady.CZ = "MUSITE <color=green>AKTIVOVAT</color> ZAZNAM VIDEA V NASTAVENI"; //ok
		preklady.CN = "您必须 <color=green>激活</color> 设置中选择录制视频"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "Tienes que <color=green>activar</color> el video de grabacion";
			preklady.PT = "Você tem que <color=green>ativar</color> o vídeo de gravação";
		}
		else
		{
			preklady.SP = "Tienes que <color=green>activar</color> el video de grabacion";
			preklady.PT = "Voce tem que <color=green>ativar</color> o video de gravacao"; //ok
		}

		preklady.JP = "オプションでビデオ録画機能を<color=green>有効</color>にして下さい";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceEPNeniKompatibilni()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "EVERYPLAY IS NOT COMPATIBLE WITH THIS DEVICE"; //ok
		preklady.SK = "EVERYPLAY NIE JE KOMPATIBILNY S TYMTO ZARIADENIM"; //ok
		preklady.CZ = "EVERYPLAY NENI KOMPATIBILNI S TIMTO ZARIZENIM"; //ok
		preklady.CN = "本设备不支持EVERYPLAY"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "EL JUEGO NO ES COMPATIBLE CON ESTE DISPOSITIVO";
			preklady.PT = "O JOGO NÃO É COMPATÍVEL COM ESTE DISPOSITIVO";
		}
		else
		{
			preklady.SP = "EL JUEGO NO ES COMPATIBLE CON ESTE DISPOSITIVO";
			preklady.PT = "O JOGO NAO E COMPATIVEL COM ESTE DISPOSITIVO"; //ok
		}

		preklady.JP = "このデバイスは、EVERYPLAYに対応していません";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceExtreme()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "<color=red>WARNING</color>\n\nYou need high-performance device"; //ok
		preklady.SK = "<color=red>UPOZORNENIE</color>\n\nPotrebujete zariadenie s vysokym vykonom"; //ok
		preklady.CZ = "<color=red>VAROVANI</color>\n\nPotrebujete zarizeni s vysokym vykonem"; //ok
		preklady.CN = "<color=red>警告</color>\n\n你需要更高画质的设备"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "<color=red>ADVERTENCIA</color>\n\nNecesitas un dispositivo de alto rendimiento";
			preklady.PT = "<color=red>ATENÇÃO</color>\n\nVocê precisa de um dispositivo de alto desempenho";
		}
		else
		{
			preklady.SP = "<color=red>ADVERTENCIA</color>\n\nNecesitas un dispositivo de alto rendimiento";
			preklady.PT = "<color=red>ATENCAO</color>\n\nVoce precisa de um dispositivo de alto desempenho"; //ok
		}

		preklady.JP = "<color=red>注意</color>\n\n高性能デバイスが必要です";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceRewardNeniDustupny()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		// The Spanish and Portuguese versions carry no color tags, so only the other languages
		// show the red part.
		preklady.EN = "<color=red>REWARD IS NOT AVAILABLE</color> NOW, TRY IT LATER"; //ok
		preklady.SK = "<color=red>Odmena nie je k dispozicii,</color> skuste to neskor"; //ok
		preklady.CZ = "<color=red>Odmena neni k dispozici</color> zkuste to pozdeji"; //ok
		preklady.CN = "<color=red>该奖励现不可用</color>，\n请稍后重试"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "La recompensa no está disponible ahora, pruébalo más tarde";
			preklady.PT = "A recompensa não está disponível agora, tente mais tarde";
		}
		else
		{
			preklady.SP = "La recompensa no esta disponible ahora, pruebalo mas tarde";
			preklady.PT = "A recompensa nao esta disponivel agora, tente mais tarde";
		}

		preklady.JP = "現在、<color=red>リワードを利用できません</color>。また後でお試し下さい";
		
		return VratPreklad(preklady);
	}
	public string LokalizaceRewardVRNemam()
	{
		Preklady preklady;
		preklady = new Preklady();

		preklady.EN = "<color=red>REWARD IS NOT SUPPORTED</color> IN VR MODE"; //ok
		preklady.SK = "<color=red>Odmena nie je k dispozicii,</color> ve VR mode"; //ok
		preklady.CZ = "<color=red>Odmena neni k dispozici</color> ve VR modu"; //ok
		preklady.CN = "<color=red>该奖励不支持</color>在VR模式下"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "La recompensa no es compatible en el modo de realidad virtual";
			preklady.PT = "A recompensa não é compatível no modo de realidade virtual";
		}
		else
		{
			preklady.SP = "La recompensa no es compatible en el modo de realidad virtual";
			preklady.PT = "A recompensa nao e compativel no modo de realidade virtual";
		}

		preklady.JP = "VRモードでは、<color=red>リワードは対応していません</color>";

		return VratPreklad(preklady);
	}

	public string LokalizaceNakupObnoven()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "PURCHASES RESTORED"; //ok
		preklady.SK = "NAKUPY OBNOVENY"; //ok
		preklady.CZ = "NAKUPY OBNOVENY"; //ok
		preklady.CN = "恢复购买"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "COMPRAS RESTAURADAS";
			preklady.PT = "COMPRAS RESTAURADAS";
		}
		else
		{
			preklady.SP = "COMPRAS RESTAURADAS";
			preklady.PT = "COMPRAS RESTAURADAS"; //ok
		}

		preklady.JP = "買い戻された購入";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceNakupUspesny()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "PURCHASE SUCCESSFUL"; //ok
		preklady.SK = "NAKUP USPESNY"; //ok
		preklady.CZ = "NAKUP USPESNY"; //ok
		preklady.CN = "购买成功"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "COMPRA EXITOSA";
			preklady.PT = "COMPRA BEM SUCEDIDA";
		}
		else
		{
			preklady.SP = "COMPRA EXITOSA";
			preklady.PT = "COMPRA BEM SUCEDIDA"; //ok
		}

		preklady.JP = "購入が成功した";
		
		return VratPreklad(preklady);
	}

	public string LokalizaceNakupNeuspesny()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "PURCHASE FAILED"; //ok
		preklady.SK = "NAKUP NEUSPESNY"; //ok
		preklady.CZ = "NAKUP NEUSPESNY"; //ok
		preklady.CN = "购买失败"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "LA COMPRA FALLÓ";
			preklady.PT = "A COMPRA FALHOU";
		}
		else
		{
			preklady.SP = "LA COMPRA FALLO";
			preklady.PT = "A COMPRA FALHOU"; //ok
		}

		preklady.JP = "購入が失敗しました";
		
		return VratPreklad(preklady);
	}


	public string LokalizaceBezpecnaKvalitaSnizeno()
	{
		Preklady preklady;
		preklady = new Preklady();
		
		preklady.EN = "QUALITY HAS BEEN DECREASED DUE TO SOME ISSUES"; //ok
		preklady.SK = "KVALITA BOLA ZNIZENA"; //ok
		preklady.CZ = "KVALITA BYLA SNIZENA"; //ok
		preklady.CN = "因为某些原因品质已被调低"; //ok

		if(diakritikaFont)
		{
			preklady.SP = "LA CALIDAD HA DISMINUIDO DEBIDO A ALGUNOS PROBLEMAS";
			preklady.PT = "QUALIDADE DIMINUIU DEVIDO A ALGUNS PROBLEMAS";
		}
		else
		{
			preklady.SP = "LA CALIDAD HA DISMINUIDO DEBIDO A ALGUNOS PROBLEMAS";
			preklady.PT = "QUALIDADE DIMINUIU DEVIDO A ALGUNS PROBLEMAS"; //ok
		}

		preklady.JP = "問題が生じているためクオリティーが低下しています";
		
		return VratPreklad(preklady);
	}

	//core
	private string VratPreklad(Preklady p)
	{
		// Scans the whitelist for the current language. c caches the length, and a null array
		// would throw here.
		for(int i = 0, c = systemovyJazyk.Length; i < c; i++)
		{
			// The language must appear in systemovyJazyk to get its own text. For example, with
			// the list {English, Czech} and soucasnyJazyk Czech, the match at index 1 returns
			// p.CZ.
			if(systemovyJazyk[i] == soucasnyJazyk)
			{
				// English has no case here, so a listed English match falls through the switch,
				// the loop continues, and the final return gives p.EN. Duplicate entries change
				// nothing, because the first matching entry that has a case returns.
				switch(soucasnyJazyk)
				{
				case SystemLanguage.Slovak:
					return p.SK;
				case SystemLanguage.Czech:
					return p.CZ;
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.ChineseTraditional:
				case SystemLanguage.Chinese:
					return p.CN;
				case SystemLanguage.Spanish:
					return p.SP;
				case SystemLanguage.Portuguese:
					return p.PT;
				case SystemLanguage.Japanese:
					return p.JP;
				}
			}
		}
		
		// Reached for an empty list, for a language missing from the list, and for listed
		// languages without a case. For example, German with the list {English, Czech} returns
		// p.EN.
		return p.EN;//en je default
	}

	private void Awake()
	{
		instance = this;

		// The saved value is treated as an index into systemovyJazyk, not as a SystemLanguage
		// value.
		if(PlayerPrefs.HasKey("JazykNastaven"))
		{
			// The stored index must be non-negative. For example, with a list of 3 entries a
			// stored 2 selects the third entry, while a stored 5 fails 3 > 5 and falls back to
			// element 0.
			if(systemovyJazyk.Length > PlayerPrefs.GetInt("JazykNastaven"))
			{
				soucasnyJazyk = systemovyJazyk[PlayerPrefs.GetInt("JazykNastaven")];
			}
			else
			{
				soucasnyJazyk = systemovyJazyk[0];
			}
		}
		else
		{
			// Runs only when no language has been saved. The editor uses debugJazyk so it can be
			// tested without changing the machine's language.
			if(Application.isEditor)
			{
				soucasnyJazyk = debugJazyk;
			}
			else
			{
				soucasnyJazyk = Application.systemLanguage;
			}

			// Folds both Chinese variants into SystemLanguage.Chinese, but only on this unsaved
			// path. A saved index takes whatever entry the list holds, which may be a specific
			// variant.
			if(soucasnyJazyk == SystemLanguage.ChineseSimplified || soucasnyJazyk == SystemLanguage.ChineseTraditional)
			{
				soucasnyJazyk = SystemLanguage.Chinese;
			}
		}

		// Runs after soucasnyJazyk is assigned, so any use of the language inside Proved sees the
		// value chosen above, not the default.
		if(autoProvedInit != null)
		{
			foreach(var item in autoProvedInit)
			{
				item.Proved();
			}
		}
	}

	/// <summary>
	/// Unity calls this in the editor when inspector values change. It forces autoProved to false
	/// on every listed text, so those texts are left to the Proved call in Awake.
	/// </summary>
	private void OnValidate()
	{
		if(autoProvedInit != null)
		{
			foreach(var item in autoProvedInit)
			{
				item.autoProved = false;
			}
		}
	}
	//core
	struct Preklady
	{
		/// <summary>
		/// The fallback text. VratPreklad returns it whenever no other language is selected, so it
		/// should always be filled.
		/// </summary>
		public string EN;//default vzdy
		public string SK;
		public string CZ;
		public string CN;
		public string SP;
		public string PT;
		public string JP;
	}
}
