/*
 * Supplies the game's display text in the current language from one lazily created shared
 * instance. setLanguage maps a Unity SystemLanguage onto LANGUAGE_TYPE, and from then on most text
 * methods build an eleven-entry string array and pick the entry at the enum's integer value. The
 * order of entries in every array must therefore follow the enum's declaration order.
 * Parameterized texts hold placeholder markers that are filled with numbers, medal or combo names,
 * or names read from GameData's train and map tables. Until setLanguage is called, the language
 * stays English.
 */
using UnityEngine;

public class LanguageManager {
	
	/// <summary>
	/// The declaration order is the lookup key. Each member's integer value, from KOREAN = 0 to
	/// PORTUGAL = 10, is the array slot every text method reads. Reordering or inserting members
	/// shifts every lookup, and a twelfth member would index past the end of each eleven-entry
	/// array.
	/// </summary>
	public enum LANGUAGE_TYPE {
		KOREAN,
		ENGLISH,
		JAPANESE,
		CHINESE_SCH,
		CHINESE_TCH,
		FRENCH,
		ITALIAN,
		RUSSIAN,
		GERMAN,
		SPANISH,
		PORTUGAL,
	}
	
	/// <summary>
	/// Matches the eleven LANGUAGE_TYPE members and the eleven entries each text array holds.
	/// </summary>
	const int LANGUAGE_MAX = 11;
	/// <summary>
	/// Starts as ENGLISH, index 1, so text requested before setLanguage runs comes from the second
	/// slot of each array.
	/// </summary>
	LANGUAGE_TYPE _languageType = LANGUAGE_TYPE.ENGLISH;
	
	/// <summary>
	/// Shared instance that getInstance creates on its first call and returns unchanged on every
	/// later call.
	/// </summary>
	private static LanguageManager _languageManager;

	/// <summary>
	/// Read-only view of the current language. Only setLanguage changes the backing field.
	/// </summary>
	public LANGUAGE_TYPE languageType {
		get { return _languageType; }
	}

	/// <summary>
	/// The constructor is public, so `new LanguageManager()` yields an object separate from the
	/// shared one. That object has its own English default, and setLanguage on either one leaves
	/// the other unchanged.
	/// </summary>
	public LanguageManager() {
	}

	/// <summary>
	/// Creates the shared instance on the first call and hands back that same object afterwards.
	/// Language chosen through it persists for later callers.
	/// </summary>
	public static LanguageManager getInstance() {
		if (_languageManager == null) {
			_languageManager = new LanguageManager();
		}
		
		return _languageManager;
	}
	
	/// <summary>
	/// Converts the platform language into one of the eleven supported types. Korean, Japanese,
	/// Portuguese, the Chinese variants, French, Italian, Russian, German and Spanish each have a
	/// case. Every other value, English included, falls to the default branch.
	/// </summary>
	public void setLanguage(SystemLanguage language) {
		switch(language) {
		case SystemLanguage.Korean:
			_languageType = LANGUAGE_TYPE.KOREAN;
			break;
		case SystemLanguage.Japanese:
			_languageType = LANGUAGE_TYPE.JAPANESE;
			break;
		case SystemLanguage.Portuguese:
			_languageType = LANGUAGE_TYPE.PORTUGAL;
			break;
		// Plain Chinese is grouped with ChineseSimplified, so a device reporting only Chinese gets
		// the simplified slot, index 3, rather than traditional, index 4.
		case SystemLanguage.Chinese:
		case SystemLanguage.ChineseSimplified:
			_languageType = LANGUAGE_TYPE.CHINESE_SCH;
			break;
		case SystemLanguage.ChineseTraditional:
			_languageType = LANGUAGE_TYPE.CHINESE_TCH;
			break;
		case SystemLanguage.French:
			_languageType = LANGUAGE_TYPE.FRENCH;
			break;
		case SystemLanguage.Italian:
			_languageType = LANGUAGE_TYPE.ITALIAN;
			break;
		case SystemLanguage.Russian:
			_languageType = LANGUAGE_TYPE.RUSSIAN;
			break;
		case SystemLanguage.German:
			_languageType = LANGUAGE_TYPE.GERMAN;
			break;
		case SystemLanguage.Spanish:
			_languageType = LANGUAGE_TYPE.SPANISH;
			break;
		// Any unlisted SystemLanguage ends up here, for example Dutch or Unknown, so those players
		// see English, slot 1.
		default:
			_languageType = LANGUAGE_TYPE.ENGLISH;
			break;
		}
	}
	
	/// <summary>
	/// Returns the enum's integer value, the same number the text methods use as an array index.
	/// For example, GERMAN gives 8 and PORTUGAL gives 10.
	/// </summary>
	public int getLanguageIndex() {
		return System.Convert.ToInt32( _languageType );
	}
	
	/// <summary>
	/// Builds train unlock text by prepending trainName to the localized template after filling the
	/// template's `*` with condition. All eleven slots hold the same template, so the result does
	/// not depend on the language set.
	/// </summary>
	public string getTailUnlock(string trainName, int condition) {
		string[] strings = {" * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제",
							" * LEVEL 달성\n잠금해제", " * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제", 
							" * LEVEL 달성\n잠금해제",
							" * LEVEL 달성\n잠금해제", " * LEVEL 달성\n잠금해제"
		};
		
		// The enum-to-int conversion is the slot lookup shared by every method below. Each method
		// rebuilds its array on each call.
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		// string.Replace swaps every `*`, not just the first. For condition 10, the template's
		// single marker becomes "10".
		unlock = unlock.Replace("*", condition.ToString());
		
		// The template starts with a space, so trainName is followed by a gap before the filled-in
		// text, with no separator added here.
		string text = trainName + unlock;
		
		return text;
	}
	
	/// <summary>
	/// Returns map unlock text with the cumulative score requirement in place of `*`. Every slot
	/// carries the same template, so any language yields identical output.
	/// </summary>
	public string getMapUnlock(int condition) {
		string[] strings = {"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능", 
							"누적 SCORE * 달성\n 코인으로 구매가능",
							"누적 SCORE * 달성\n 코인으로 구매가능", "누적 SCORE * 달성\n 코인으로 구매가능"
		};
		
		// Picks the current language's template before substitution. Because Replace returns a new
		// string, the array entry itself is left unchanged.
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", condition.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Same pattern as getMapUnlock with a different template. condition is written with
	/// int.ToString, so 25000 appears as "25000" without group separators.
	/// </summary>
	public string getMapUnlockCondition(int condition) {
		string[] strings = {"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능", 
							"누적 SCORE * 시\n 코인으로 구매가능",
							"누적 SCORE * 시\n 코인으로 구매가능", "누적 SCORE * 시\n 코인으로 구매가능",
							"누적 SCORE * 시\n 코인으로 구매가능"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", condition.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Fills a best-score requirement into a coin-purchase template. As in the map methods, the
	/// eleven slots are identical.
	/// </summary>
	public string getUnlockBest(int condition) {
		string[] strings = {"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능", 
							"BEST * 달성\n 코인으로 구매가능",
							"BEST * 달성\n 코인으로 구매가능", "BEST * 달성\n 코인으로 구매가능",
							"BEST * 달성\n 코인으로 구매가능"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", condition.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Character counterpart of getMapUnlockCondition: one `*` replaced by condition, and the same
	/// template in every slot.
	/// </summary>
	public string getCharacterUnlockCondition(int condition) {
		string[] strings = {"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능", 
							"BEST * 시\n 코인으로 구매가능",
							"BEST * 시\n 코인으로 구매가능", "BEST * 시\n 코인으로 구매가능",
							"BEST * 시\n 코인으로 구매가능"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", condition.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Fixed text with no placeholder, returned directly from the slot for the current language.
	/// </summary>
	public string getUnlockDownload() {
		string[] strings = {"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제", 
							"무한의 계단 다운로드시\n잠금해제",
							"무한의 계단 다운로드시\n잠금해제", "무한의 계단 다운로드시\n잠금해제",
							"무한의 계단 다운로드시\n잠금해제"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Only Korean has its own wording here; the other ten slots share one English template. A
	/// stage number such as 12 replaces `*`, giving "Stage Mode, 12 Stage Clear" for English.
	/// </summary>
	public string getStageModeClear(int condition) {
		string[] strings = {"스테이지 모드, * 스테이지 클리어", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear", 
							"Stage Mode, * Stage Clear",
							"Stage Mode, * Stage Clear", "Stage Mode, * Stage Clear",
							"Stage Mode, * Stage Clear"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", condition.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Returns a fixed description; the number appears inside the literal text rather than through
	/// a placeholder.
	/// </summary>
	public string getDashFreeDescription() {
		string[] strings = {"200 스타트 대쉬 무료로 사용 가능", 
							"200 Start Dash Free", 
							"200 Start Dash Free", 
							"200 Start Dash Free", 
							"200 Start Dash Free", 
							"200 Start Dash Free", 
							"200 Start Dash Free", 
							"200 Start Dash Free",
							"200 Start Dash Free", "200 Start Dash Free",
							"200 Start Dash Free"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// One of the texts with a distinct entry per language. The slot order follows the enum:
	/// Korean, English, Japanese, simplified then traditional Chinese, French, Italian, Russian,
	/// German, Spanish, Portuguese.
	/// </summary>
	public string getPossibleUnlockCoinDescription() {
		string[] strings = {"코인으로 구매가능", 
							"Coins Required for Purchase", 
							"コインで購入可能", 
							"可以用硬币购买", 
							"可以用硬幣購買", 
							"Pièces requises pour l'achat", 
							"Monete necessarie per l'acquisto", 
							"Для покупки нужны монеты",
							"Münzen zum Kauf erforderlich", "Monedas requeridas para compra",
							"Necessárias moedas para a compra"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Two entries share one source line here, so there are still eleven entries even though the
	/// layout looks shorter.
	/// </summary>
	public string getStageAllClear() {
		string[] strings = {"축하합니다.\n모든 스테이지를 클리어했습니다.\n무한모드로 자동전환됩니다.", 
							"It automatically switches to Infinite Mode.", 
							"「Infinite Mode」に自動的に切り替わります。", 
							"自动转换模式Infinite Mode。", "Infinite Mode自動轉換。", 
							"Il passe automatiquement en Infinite Mode.", 
							"Si passa automaticamente in Infinite Mode.", 
							"Он автоматически переключается в «Infinite Mode».", 
							"Es wechselt automatisch in Infinite Mode.", 
							"Cambia automáticamente a Infinite Mode.",
							"Ele muda automaticamente para Infinite Mode."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// The Spanish slot, index 9, holds the English sentence, so Spanish players see English for
	/// this message.
	/// </summary>
	public string getRequestRematch() {
		string[] strings = {"재대결을 요청중입니다.", 
			"Requesting for rematch.", 
			"再戦リクエストが進行中です。", 
			"再战邀请中", "再戰邀請中", 
			"Une demande de nouvelle partie est en cours.", 
			"Ura richiesta di una nuova partita é in corso.", 
			"Выполняется запрос реванша.", 
			"Die Herausforderung zu einer Revanche ist unterwegs.", 
			"Requesting for rematch.",
			"O pedido de uma revanche está em andamento."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Shown to the player who receives a rematch request, paired with getRequestRematch for the
	/// requester.
	/// </summary>
	public string getResponseRematch() {
		string[] strings = {"상대방이 재대결을 요청했습니다.", 
			"Opponent wants rematch.", 
			"対戦相手は再戦をリクエストしています。", 
			"对方已发出再战邀请", "對方已發出再戰邀請", 
			"Votre adversaire souhaite refaire une partie.", 
			"L'avversario vuole giocare di nuovo.", 
			"Соперник запросил реванш.", 
			"Der Gegner hat eine Revanche gefordert.", 
			"Opponent wants rematch.",
			"O oponente pediu uma revanche."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Same texts as the DISCONNECT branch of getTranslateMessage except the Spanish slot, so the
	/// two sources of this message can differ in Spanish.
	/// </summary>
	public string getPlayerLeaveRoom() {
		string[] strings = {"연결이 끊어졌습니다.", 
			"You were disconnected.", 
			"通信が切断されました。", 
			"你巳经断开连接", "你的連線巳經中斷", 
			"Vous avez été déconnecté.", 
			"Sei stato disconnesso.", 
			"Соединение былО разорвано.", 
			"Ihre Verbindung wurde unterbrochen.", 
			"Te has desconectado.", 
			"Você foi desconectado."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Mirrors the EXIT_USER branch of getTranslateMessage, except that Spanish here reuses the
	/// English sentence.
	/// </summary>
	public string getEnemyLeaveRoom() {
		string[] strings = {"상대방이 게임을 나갔습니다.", 
			"Opponent has left the game.", 
			"対戦相手はゲ一ムをやめました。", 
			"对方已退出游戏", "對方已退出游戲", 
			"Votre adversaire a quitté le jeu.", 
			"L'avversario ha abbandonato la partita.", 
			"Соперник вышел из игры.", 
			"Der Gegner hat das Spiel verlassen.", 
			"Opponent has left the game.", 
			"O oponente deixou o jogo."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Status text for matchmaking. Only some language slots end in an ellipsis.
	/// </summary>
	public string getConnectingRoom() {
		string[] strings = {"상대를 찾는 중...", 
			"Finding Opponent...", 
			"対戦相手の検索中", 
			"搜寻对手", "尋找對手", 
			"Recherche d'adversaire", 
			"Ricerca avversario", 
			"Поиск Противникa", 
			"Gegner wird gesucht", 
			"Finding Opponent...", 
			"Procurando oponente"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	
	
	/// <summary>
	/// Fills the best score into a mission description. Placement of `*` varies by language, so the
	/// number can come before or after the surrounding words.
	/// </summary>
	public string getMissionBest(int score) {
		string[] strings = {"BEST SCORE * 달성", 
							"Best Score * Achieved", 
							"BEST SCORE * 達成", "BEST SCORE * 达成", 
							"達到最佳分數 *", 
							"Meilleur score * atteint", 
							"Ottenuto Miglior Punteggio *", 
							"Достигнут счет *", 
							"Beste Punktzahl * erreicht", 
							"Mejor puntuación * conseguida",
							"Alcançada melhor pontuação *"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*", score.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Two-placeholder template. `*1` becomes the train's display name, looked up in GameData's
	/// trainInfoDic under the enum member's name, and `*2` becomes the score. English with a train
	/// named "X" and score 300 gives "X Score 300 Achieved".
	/// </summary>
	public string getMissionCharacterBest(GameData.TRAIN_ID trainID, int score) {
		string[] strings = {"*1 SCORE *2 달성 ( 최고 점수 )", 
							"*1 Score *2 Achieved", 
							"*1 SCORE *2 達成", "*1 SCORE *2 达成", "達成*1分數*2", 
							"*1 Score *2 atteint", 
							"Punteggio *1 raggiunto *2", 
							"Достигнут счет *1 *2", 
							"*1 Punktzahl *2 erreicht", 
							"Puntuación *1 *2 conseguida",
							"Alcançada pontuação *1 *2"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		// `*1` is replaced before `*2`. If the inserted name itself contained "*2", the next
		// Replace would overwrite that part of the name too.
		unlock = unlock.Replace("*1", GameData.getInstance().trainInfoDic[trainID.ToString()].getNameText());
		unlock = unlock.Replace("*2", score.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Total-score variant of getMissionCharacterBest. It uses the same trainInfoDic lookup keyed
	/// by the trainID name and the same `*1` then `*2` order.
	/// </summary>
	public string getMissionCharacterTotal(GameData.TRAIN_ID trainID, int score) {
		string[] strings = {"*1 TOTAL *2 달성 ( 누적 점수 )", 
							"*1 Total Score *2 Achieved", 
							"*1TOTAL *2 達成", "*1 TOTAL *2 达成", "達成*1總分*2", 
							"*1 Score total *2 atteint", 
							"Punteggio totale *1 raggiunto *2", 
							"Достигнут общий счет *1 *2", 
							"*1 Total Score *2 erreicht", 
							"Puntuación *1 total *2 conseguida",
							"Alcançada pontuação total *1 *2"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", GameData.getInstance().trainInfoDic[trainID.ToString()].getNameText());
		unlock = unlock.Replace("*2", score.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Map counterpart of getMissionCharacterTotal. The name comes from GameData's mapInfoDic,
	/// keyed by the MAP_ID member's name.
	/// </summary>
	public string getMissionMapTotal(GameData.MAP_ID mapID, int score)
	{
		string[] strings = {"*1 TOTAL *2 달성", 
							"*1 Total Score *2 Achieved", 
							"*1TOTAL *2 達成", "*1 TOTAL *2 达成", "達成*1總分*2", 
							"*1 Score total *2 atteint", 
							"Punteggio totale *1 raggiunto *2", 
							"Достигнут общий счет *1 *2", 
							"*1 Total Score *2 erreicht", 
							"Puntuación *1 total *2 conseguida",
							"Alcançada pontuação total *1 *2"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", GameData.getInstance().mapInfoDic[mapID.ToString()].getNameText());
		unlock = unlock.Replace("*2", score.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Word order lives in the templates: Korean puts the medal (`*1`) first, while English puts
	/// the count (`*2`) first. For English with gold and 3, the result is "3 Gold Medal Acquired".
	/// </summary>
	public string getMissionGetMedal(GameData.MEDAL_TYPE medalType, int count) {
		string[] strings = {"*1 이상 *2 개 획득", 
							"*2 *1 Acquired", 
							"*1*2個獲得", "获取*2个*1", "獲得*2個*1", "*2 *1 obtenues", 
							"Ottenute *2 *1", 
							"Получено *2 *1", 
							"*2 *1 bekommen", 
							"*2 *1 adquiridas",
							"Adquiridas *2 *1"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		// getMedalName reads the same current language, so the medal name and the surrounding
		// template always come from the same slot.
		unlock = unlock.Replace("*1", getMedalName(medalType));
		unlock = unlock.Replace("*2", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Picks one of five name arrays by medal type, then indexes it by language. Only rainbow,
	/// diamond, gold and silver have their own cases.
	/// </summary>
	public string getMedalName(GameData.MEDAL_TYPE medalType) {
		string[] strings;
		switch(medalType) {
		case GameData.MEDAL_TYPE.rainbow:
			strings = new string[]{"무지개 메달", 
							"Rainbow Medal", 
							"レインボーメダル", 
							"彩虹牌", 
							"彩虹牌", 
							"Médaille de l'arc en ciel", 
							"Medaglia Arcobaleno", 
							"Радужная медаль", 
							"Regenbogenmedaille", 
							"Medalla de arcoíris",
							"Medalha de arco-íris"
			};
			break;
		case GameData.MEDAL_TYPE.diamond:
			strings = new string[]{"다이아몬드 메달", 
							"Diamond Medal", 
							"ダイヤメダル", 
							"钻石牌", 
							"鑽石牌", 
							"Médaille de diamant", 
							"Medaglia di Diamante", 
							"Алмазная медаль", 
							"Diamantmedaille", 
							"Medalla de diamante",
							"Medalha de diamante"
			};
			break;
		case GameData.MEDAL_TYPE.gold:
			strings = new string[]{"금 메달", 
							"Gold Medal", 
							"金メダル", 
							"金牌", 
							"金牌", 
							"Médaille d'or", 
							"Medaglia d'Oro", 
							"Золотая медаль", 
							"Goldmedaille", 
							"Medalla de oro",
							"Medalha de ouro"
			};
			break;
		case GameData.MEDAL_TYPE.silver:
			strings = new string[]{"은 메달", 
							"Silver Medal", 
							"銀メダル", 
							"银牌", 
							"銀牌", 
							"Médaille d'argent", 
							"Medaglia d'Argento", 
							"Серебряная медаль", 
							"Silbermedaille", 
							"Medalla de plata",
							"Medalha de prata"
			};
			break;
		// Every MEDAL_TYPE value other than the four listed above, bronze included, gets the
		// bronze names.
		default:
			strings = new string[]{"동 메달", 
							"Bronze Medal", 
							"銅メダル", 
							"铜牌", 
							"銅牌", 
							"Médaille de bronze", 
							"Medaglia di Bronzo", 
							"Бронзовая медаль", 
							"Bronzemedaille", 
							"Medalla de bronce",
							"Medalha de bronze"
			};
			break;
		}
		
		return strings[System.Convert.ToInt32( _languageType )];
		
	}
	
	/// <summary>
	/// Combo names are the same uppercase English words for every language and ignore the current
	/// language setting. A combo type with no case leaves the initial string.Empty.
	/// </summary>
	public string getComboName(GameData.COMBO_TYPE comboType) {
		string text = string.Empty;
		
		switch(comboType) {
		case GameData.COMBO_TYPE.infinite:
			text = "INFINITE!";
			break;
		case GameData.COMBO_TYPE.amazing:
			text = "AMAZING!";
			break;
		case GameData.COMBO_TYPE.nice:
			text = "NICE!";
			break;
		case GameData.COMBO_TYPE.wow:
			text = "WOW!";
			break;
		}
		
		return text;
	}
	
	/// <summary>
	/// Fills a count into the tail-collection mission text. Each template uses `*1` rather than a
	/// bare `*`.
	/// </summary>
	public string getMissionTail(int count) {
		string[] strings = {"꼬리 *1 개 획득", 
							"*1 Tails Acquired", 
							"尻尾*1個獲得", 
							"获取*1个尾巴", 
							"獲得*1個尾巴", 
							"*1 wagons atteints", 
							"Ottenute Croci *1", 
							"Получено *1 хвостов", 
							"*1 Züge bekommen", 
							"*1 colas adquiridas",
							"Adquiridas *1 caudas"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Two counts fill `*1` (turns in a row) and `*2` (repetitions). Every slot holds the same
	/// template, so the text is the same whichever language is set.
	/// </summary>
	public string getMissionCurve(int curve, int count) {
		string[] strings = {"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공", 
							"*1 연속턴 *2 회 성공",
							"*1 연속턴 *2 회 성공"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", curve.ToString());
		unlock = unlock.Replace("*2", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Combines the English combo word from getComboName with a count. For English with nice and 5,
	/// "*2 *1 Achieved" becomes "5 NICE! Achieved".
	/// </summary>
	public string getMissionCombo(GameData.COMBO_TYPE comboType, int count) {
		string[] strings = {"*1 *2 회 성공", 
							"*2 *1 Achieved", 
							"*1*2回成功", "*1成功*2次", "*1*2次成功", 
							"*2 *1 obtenus", 
							"Ottenuti *1 *2", 
							"Достигнуто *2 *1", 
							"*2 *1 erreicht", 
							"*2 *1 conseguidos",
							"Adquiridos *2 *1"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		// If getComboName returns an empty string for an unlisted combo, the `*1` marker simply
		// disappears and leaves the surrounding spaces.
		unlock = unlock.Replace("*1", getComboName(comboType));
		unlock = unlock.Replace("*2", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// Bonus-play mission text with a single `*1` count.
	/// </summary>
	public string getMissionBonus(int count) {
		string[] strings = {"보너스 *1회 플레이", 
							"*1 BONUS play", 
							"BONUS*1回プレー", 
							"BONUS玩*1次", 
							"BONUS*1次玩", 
							"*1 bonus jouant", 
							"Giocando bonus *1", 
							"играяb *1 bonus", 
							"*1 bonus spielst", 
							"*1 bonus Juego",
							"Jogo *1 bonus"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// The "Stage Mode" prefix is kept in English in all non-Korean slots, and only the trailing
	/// verb varies. For English and 4, the result is "Stage Mode, ★4 Acquired".
	/// </summary>
	public string getStageModeStar(int count)
	{
		string[] strings = {"스테이지 모드, ★*1개 획득", 
							"Stage Mode, ★*1 Acquired", 
							"Stage Mode, ★*1個獲得", 
							"Stage Mode, ★*1个获取", 
							"Stage Mode, ★*1個獲得", 
							"Stage Mode, ★*1 Obtenues", 
							"Stage Mode, ★*1 Ottenute", 
							"Stage Mode, ★*1 Получено", 
							"Stage Mode, ★*1 Bekommen",
							"Stage Mode, ★*1 Adquiridas", "Stage Mode, ★*1 Adquiridas"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", count.ToString());
		
		return unlock;
	}
	
	/// <summary>
	/// PvP win-count mission text with a single `*1` count.
	/// </summary>
	public string getMissionPvp(int count)
	{
		string[] strings = {"PVP WIN *1회 달성", 
							"Pvp Win *1 Achieved", 
							"PVP WIN *1回 達成", 
							"PVP WIN *1 次达成", 
							"PVP WIN *1 次分數", 
							"Pvp Win *1 atteint", 
							"Pvp Win *1 raggiunto", 
							"Достигнут Pvp Win *1", 
							"Pvp Win *1 erreicht", 
							"Pvp Win *1 conseguida",
							"Alcançada Pvp Win *1"
		};
		
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", count.ToString());
		
		return unlock;
	}

	
	/// <summary>
	/// Consecutive-attendance mission text. attend fills `*1`, for example 7 gives "Check-in for 7
	/// successive days" in English.
	/// </summary>
	public string getAttendReward(int attend) {
		string[] strings = {"출석 *1일 달성", 
							"Check-in for *1 successive days", 
							"ログイン*1日達成", 
							"签到 *1日达成", 
							"達到出席*1日", 
							"Connectez-vous *1 jours de suite", 
							"Controllo per i *1 prossimi giorni", 
							"Войдите в игру *1 дн. подряд", 
							"Melde dich *1 Tage nacheinander an", 
							"Inicia sesión *1 días consecutivos",
							"Registro por *1 dias sucessivos"
		};
		
		string unlock = strings[System.Convert.ToInt32( _languageType )];
		unlock = unlock.Replace("*1", attend.ToString());
		
		return unlock;
	}
	
	public string getIsBuy() {
		string[] strings = {"구매하시겠습니까?", 
							"Do you want to buy?", 
							"購入しますか？", 
							"确定要购买吗？", 
							"確定要購買嗎？",
							"Souhaitez-vous acheter\u00A0?", 
							"Vuoi comprare?", 
							"Хотите купить?", 
							"Kaufen?", 
							"¿Deseas comprar?",
							"Quer comprar?"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Item label with a separate entry for each language. Several languages reuse the English
	/// words.
	/// </summary>
	public string getStartDash() {
		string[] strings = {"스타트 대쉬", 
							"Start Dash", 
							"スタートダッシュ", 
							"起始冲刺", 
							"起始衝刺", 
							"Start Dash", 
							"Inizia Dash", 
							"Начало Даш", 
							"Start Dash", 
							"Start Dash",
							"Start Dash"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}

	/// <summary>
	/// The French entry uses the same no-break space before "?" as getIsBuy.
	/// </summary>
	public string getExitGame() {
		string[] strings = {"게임을 종료할까요?", 
							"End the game?", 
							"ゲームを終了しますか？", 
							"确定要结束游戏吗？", 
							"確定要離開遊戲嗎？", 
							"Finir la partie\u00A0?", 
							"Finisci il gioco?", 
							"Завершить игру?", 
							"Spiel beenden?", 
							"¿Finalizar el juego?",
							"End the game?"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}

	/// <summary>
	/// Confirmation prompt before saving. The Korean slot carries a second line that the other
	/// slots do not.
	/// </summary>
	public string getSaveText() {
		string[] strings = {"현재 진행중인 데이터를 저장하시겠습니까?\n기존 저장 데이터는 삭제됩니다.", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?", 
			"Do you want to save?",
			"Do you want to save?"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Same texts as the EMPTY_DATA branch of getTranslateMessage.
	/// </summary>
	public string getEmptyData() {
		string[] strings = {"저장 데이터가 없습니다.", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data", 
			"Empty Data",
			"Empty Data"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Restore confirmation prompt. The Korean slot carries a second line that the other slots do
	/// not.
	/// </summary>
	public string getRestoreText() {
		string[] strings = {"구글 계정에 저장되어 있는 데이터를 불러오시겠습니까?\n현재 진행중인 데이터는 모두 삭제됩니다.", 
			"Would you like to restore?", 
			"修復しますか？", 
			"你想恢复？", 
			"你想恢復？", 
			"Voulez-vous restaurer?", 
			"Vuoi ripristinare?", 
			"Хотите восстановить?", 
			"Würden Sie wiederherstellen?", 
			"¿Le gustaría restaurar?",
			"Gostaria de restaurar?"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Error text for a failed save. Only Korean differs from the shared English text.
	/// </summary>
	public string getSaveError() {
		string[] strings = {"저장 중 에러가 발생했습니다.", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error", 
			"Save File Open Error",
			"Save File Open Error"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Two-line restore prompt. The embedded \n splits each entry into a statement line and a
	/// question line.
	/// </summary>
	public string getRestoreDescription() {
		string[] strings = {"구글 계정에 저장되어 있는 데이터가 존재합니다.\n복구 하시겠습니까?", 
			"The data stored in your Google account exists.\nWould you like to restore?", 
			"グーグルのアカウントに保存されているデータが存在します。\n修復しますか？", 
			"存储在您的谷歌帐户的数据存在\n你想恢复？", 
			"存儲在您的谷歌帳戶的數據存在\n你想恢復？", 
			"Les données stockées dans votre compte Google existe.\nVoulez-vous restaurer?", 
			"I dati memorizzati nel tuo account Google esiste.\nVuoi ripristinare?", 
			"Данные, сохраненные в вашей учетной записи Google существует.\nХотите восстановить?", 
			"Die Daten in Ihrem Google-Konto gespeichert vorliegt.\nWürden Sie wiederherstellen?", 
			"existen los datos almacenados en su cuenta de Google.\n¿Le gustaría restaurar?",
			"Os dados armazenados na sua conta do Google existe.\nGostaria de restaurar?"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Fixed confirmation text, with the English wording shared by all non-Korean slots.
	/// </summary>
	public string getRestoreComplete() {
		string[] strings = {"복구 완료", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete", 
							"Restore Complete",
							"Restore Complete"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Status text while a video ad loads, with English shared by all non-Korean slots.
	/// </summary>
	public string getLoadingVideoAds() 
	{
		string[] strings = {"동영상 광고를 불러오는 중", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads", 
							"Loading Video Ads",
							"Loading Video Ads"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}

	/// <summary>
	/// Game title. Only the Korean slot differs from the English title.
	/// </summary>
	public string getTitle() {
		string[] strings = {"무한의 기차", 
							"Infinite Train", 
							"Infinite Train", 
							"Infinite Train", 
							"Infinite Train", 
							"Infinite Train",
							"Infinite Train", 
							"Infinite Train", 
							"Infinite Train", 
							"Infinite Train",
							"Infinite Train"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Despite the method name, every non-Korean slot reads "Infinite Mode".
	/// </summary>
	public string getNormalMode() {
		string[] strings = {"무한 모드", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode", 
							"Infinite Mode",
							"Infinite Mode"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}

	/// <summary>
	/// Label for stage mode, with English shared by all non-Korean slots.
	/// </summary>
	public string getStageMode() {
		string[] strings = {"스테이지 모드", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode", 
							"Stage Mode",
							"Stage Mode"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Gameplay tip. Only the Korean slot carries text.
	/// </summary>
	public string getTipTurn() {
		string[] strings = {"방향 전환은 이동 완료 후 하는 것이 안전합니다.", 
							"", 
							"", 
							"", "", 
							"", 
							"", 
							"", 
							"", 
							"",
							""
        };
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Gameplay tip built the same way as getTipTurn.
	/// </summary>
	public string getTipDouble() {
		string[] strings = {"양손을 사용하면 더 빠른 컨트롤이 가능합니다.", 
							"", 
							"", 
							"", "", 
							"", 
							"", 
							"", 
							"", 
							"",
							""
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Third gameplay tip, following the same slot layout as the two above.
	/// </summary>
	public string getTipTriple() {
		string[] strings = {"연속 턴은 타이밍 상관없이 빠르게 방향을 입력하면 됩니다.", 
							"", 
							"", 
							"", "", 
							"", 
							"", 
							"", 
							"", 
							"",
							""
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}


	/// <summary>
	/// Label for items bought with real money, the counterpart of getPossibleUnlockCoinDescription
	/// for coin purchases.
	/// </summary>
	public string getBuyCash() {
		string[] strings = {"유료로 구매가능", 
							"Cash's Required for Purchase", 
							"現金で購入可能", 
							"它可以用现金购买", 
							"它可以用現金購買", 
							"Monnaies requises pour l'achat", 
							"Monete richieste per l'acquisto", 
							"Для покупки нужны наличные деньги", 
							"Bargeld zum Kauf erforderlich", 
							"Efectivo requeridas para compra",
							"Necessárias dinheiro para a compra"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// All eleven entries sit on one line. Only Korean has its own wording.
	/// </summary>
	public string getTicketFree() {
		string[] strings = {"무제한 사용", "FREE", "FREE", "FREE", "FREE", "FREE", "FREE", "FREE", "FREE", "FREE","FREE"
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Prompt for entering a shared room name. Each language places its own \n breaks, so the
	/// number of lines varies by slot.
	/// </summary>
	public string getFriendPvpDescription() {
		string[] strings = {"친구와 약속한\n방 이름을 입력해 주세요.", 
							"Enter the name of the room\nwhere you and your friends\ndecided to meet.", 
							"フレンドと約束した\n部屋名を入力してください。", 
							"请输入与好友约好的房间名。", 
							"輸入與朋友相約的房間名", 
							"Saisissez le nom de la\npièce où vous et vos amis\navez décidé de vous rejoindre.", 
							"Immetti il nome della\nstanza dove tu e i tuoi amici\navete deciso di incontrarvi", 
							"Введите имя комнаты,\nв которой вы с вашими друзьями\nрешили встретиться.", 
							"Gib den Namen des Raums ein,\nin dem du und deine Freunde\nEuch treffen wollt.", 
							"Ingresa el nombre de la sala\nen la cual tú y tus amigos\ndecidieron reunirse.",
							"Digite o nome da sala\nonde você e os amigos\ndecidiram se reunir."
		};
		
		return strings[System.Convert.ToInt32( _languageType )];
	}
	
	/// <summary>
	/// Returns fixed Korean text for four message types whatever language is set, and string.Empty
	/// for any other type. Use getTranslateMessage for localized messages.
	/// </summary>
	public string getMessage(GameData.MESSAGE_TYPE messageType) {
		
		switch(messageType) {
		case GameData.MESSAGE_TYPE.NETWORK_ERROR:
			return "네트워크 상태가 원활하지 않습니다.";
		case GameData.MESSAGE_TYPE.COUPON_USED:
			return "이미 사용된 쿠폰입니다.";
		case GameData.MESSAGE_TYPE.COUPON_NOT_USE:
			return "사용할 수 없는 쿠폰입니다.";
		case GameData.MESSAGE_TYPE.COUPON_COMPLETE:
			return "쿠폰 사용이 완료되었습니다.";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Localized messages chosen by type. Each case returns directly, so no break statements are
	/// needed, and unlisted types fall to the default, which returns string.Empty.
	/// </summary>
	public string getTranslateMessage(GameData.TRANSLATE_MESSAGE_TYPE translateType) {
		switch(translateType) {
		case GameData.TRANSLATE_MESSAGE_TYPE.NETWORK_ERROR:
			// `strings` is declared in this first case but is in scope for the whole switch block.
			// Later cases reuse it by assigning `new string[]{...}`, because the short `{...}`
			// initializer is only allowed in a declaration. Removing or moving this declaration
			// would break compilation of the later cases.
			string[] strings = {"서버와의 연결이 원활하지 않습니다.\n다시 시도해 주세요.", 
								"Cannot connect to the server.\nPlease try again.", 
								"サーバーとの接続が円滑でありません。\nもう一度お試しください。", 
								"与服务器连接不流畅。\n请重试。", 
								"與伺服器連接不流暢。\n請重試。", 
								"Connexion au serveur impossible.\nVeuillez réessayer.", 
								"Non puoi connetterti al server.\nRiprova.", 
								"Невозможно подключиться к серверу.\nПовторите попытку.", 
								"Verbindung zum Server nicht möglich.\nBitte erneut versuchen.", 
								"No se puede conectar al servidor.\nPor favor, vuelva a intentarlo más tarde.",
								"Não foi possivel conectar-se ao servidor.\nPor favor, tente novamente mais tarde."
			};
			
			return strings[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.EXIT_USER:
			// Spanish and Portuguese have their own wording here, unlike getEnemyLeaveRoom.
			strings = new string[]{"상대방이 게임을 나갔습니다.", 
								 "Opponent has left the game.", 
								 "対戦相手はゲ一ムをやめました。", 
								 "对方已退出游戏", "對方已退出游戲", 
								 "Votre adversaire a quitté le jeu.", 
								 "L'avversario ha abbandonato la partita.", 
								 "Соперник вышел из игры.", 
								 "Der Gegner hat das Spiel verlassen.", 
								 "El oponente ha dejado el juego.",
								 "O oponente deixou o jogo."
			};
			
			return strings[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.DISCONNECT:
			strings = new string[]{"연결이 끊어졌습니다.", 
									"You were disconnected.", 
									"通信が切断されました。", 
									"你巳经断开连接", "你的連線巳經中斷", 
									"Vous avez été déconnecté.", 
									"Sei stato disconnesso.", 
									"Соединение былО разорвано.", 
									"Ihre Verbindung wurde unterbrochen.", 
									"Se te ha desconectado.",
									"Você foi desconectado."
			};
			
			return strings[System.Convert.ToInt32( _languageType )];
		
		case GameData.TRANSLATE_MESSAGE_TYPE.INPUT_ERROR:
			// The 20-character limit appears only in the text; nothing in this class checks input
			// length.
			strings = new string[]{"20자 이내로 입력해 주세요.", 
									"Consist of up to 20 letters.", 
									"20字以内で入力してください。", 
									"可设置20字。", "可設置20字。", 
									"Doivent contenir 20 lettres maximum.", 
									"Possono essere lunghi 20 lettere.", 
									"могут включать не более 20 букв.", 
									"Bestehen aus bis zu 20 Buchstaben.", 
									"Constan de hasta 20 caracteres.",
									"Consistir em até 20 caracteres."
			};

			return strings[System.Convert.ToInt32( _languageType )];
		
		case GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_COMPLETE:
			strings = new string[]{"구매가 완료되었습니다.", 
									"Complete the purchase.", 
									"購入に成功しました。", 
									"成功购买了", "成功購買了", 
									"Compléter l'achat.", 
									"Completare l'acquisto.", 
									"Завершить покупку.", 
									"Füllen Sie den Kauf.", 
									"Completa para comprar.",
									"Complete a compra."
			};
										
			return strings[System.Convert.ToInt32( _languageType )];
		
		case GameData.TRANSLATE_MESSAGE_TYPE.PURCHASE_FAILED:
			// Shown when a purchase does not finish, whether it failed or was cancelled.
			strings = new string[]{"결제가 실패하였거나, 취소되었습니다.", 
									"The transaction has failed or has been cancelled.", 
									"決済に失敗、もしくは取消されました。", 
									"付费失败或者被取消。", "付費失敗或者被取消。", 
									"La transaction a échoué ou a été annulée.", 
									"La transazione è fallita o è stata cancellata", 
									"Транзакция не удалась или была отменена.", 
									"Die Transaktion ist fehlgeschlagen oder wurde abgebrochen.", 
									"La operación ha fallado o se ha cancelado.",
									"A transação falhou ou foi cancelada."
			};
			return strings[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.SAVE_COMPLETE:
			// A second array variable, `str`, is declared here and reused by the remaining cases
			// in the same way as `strings` above.
			string[] str = {"저장 완료", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete", 
								"Save Complete",
								"Save Complete"
			};
			
			return str[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.SAVE_FAILED:
			str = new string[]{"저장 실패", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed", 
								"Save Failed",
								"Save Failed"
			};
			
			return str[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.EMPTY_DATA:
			str = new string[]{"저장 데이터가 없습니다.", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data", 
								"Empty Data",
								"Empty Data"
			};
			
			return str[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.LOAD_FAILED:
			str = new string[]{"불러오기 실패", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed", 
								"Load Failed",
								"Load Failed"
			};
			
			return str[System.Convert.ToInt32( _languageType )];
		case GameData.TRANSLATE_MESSAGE_TYPE.RESTORE_EMPTY:
			// All eleven slots hold identical English text.
			str = new string[]{"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty", 
								"Restore Empty",
								"Restore Empty"
			};
			
			return str[System.Convert.ToInt32( _languageType )];
		// Any message type without a case here yields string.Empty rather than an exception.
		default:
			return string.Empty;
		}
	}
}
