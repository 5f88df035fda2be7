/*
 * Runs the continue popup. The player pays CONTINUE_PRICE coins or watches a video ad to keep
 * playing, or closes the popup to see the results. initContinuePopup has to run first because it
 * stores the continue and result callbacks that every exit calls. It also hands _isLoadVideo to
 * GameData, so a later video load result shows or hides the video button. While enabled, the popup
 * keeps CONTINUE listed in GameData's popupTypeList.
 */
using UnityEngine;
using System.Collections;

public class ContinueManager : MonoBehaviour 
{
	public GameObject titleSprite;
	public GameObject buyButton;
	public GameObject videoButton;
	public UILabel buyCoinLabel;

	public UILabel bestLabel;
	public UILabel scoreLabel;
	public UILabel coinLabel;
	public UILabel gemLabel;

	public GameObject videoText;

	System.Action _onContinue;
	System.Action _showResult;

	/// <summary>
	/// This flag stops repeated failed purchases from starting overlapping flashes, and it is
	/// cleared when the flash ends.
	/// </summary>
	bool _isNeedCoinAction = false;
	
	void Start()
	{
	}

	void OnEnable()
	{
		// The Contains check keeps CONTINUE from being listed twice.
		if(GameData.getInstance().popupTypeList.Contains( GameData.POPUP_TYPE.CONTINUE ) == false )
		GameData.getInstance().popupTypeList.Add( GameData.POPUP_TYPE.CONTINUE );
	}

	void OnDisable()
	{
		if(GameData.getInstance().popupTypeList.Contains( GameData.POPUP_TYPE.CONTINUE ))
			GameData.getInstance().popupTypeList.Remove( GameData.POPUP_TYPE.CONTINUE);
	}

	//동영상이 준비되있는지 확인한다.
	bool _isAvailableVideo()
	{
		return GameData.getInstance().getIsReadyVideo();
	}

	void _isLoadVideo( bool isLoad )
	{
		// With a video loaded, the buy button moves left to x = -27 to make room for the video
		// button. Without one it is centred at x = 0.
		if(isLoad == true )
		{
			//구매 버튼을 우측 아래로 이동, 비디오 버튼 추가
			buyButton.transform.localPosition = new Vector3(-27.0f,-72f,0.0f);
			videoButton.SetActive(true);
		}
		else
		{
			buyButton.transform.localPosition = new Vector3(0.0f,-72f,0.0f);
			videoButton.SetActive(false);
		}
	}

	public void initContinuePopup(int score,System.Action onContinue
	                              ,System.Action showResult)
	{
		_onContinue = onContinue;
		_showResult = showResult;

		//언어별 처리
		if(LanguageManager.getInstance().languageType == LanguageManager.LANGUAGE_TYPE.KOREAN)
			videoText.GetComponent<UISprite>().spriteName = "ui_continue_video_kr";
		else
			videoText.GetComponent<UISprite>().spriteName = "ui_continue_video_en";

		_initContinueCoinLabel();

		_updateGemLabel();

		//비디오 로딩 완료 시
		GameData.getInstance().isLoadVideo = _isLoadVideo;

		//비디오 AD 로딩
		PluginManager.getInstance().isLoadedVideoAd();

		bestLabel.text = GameData.getInstance().playData.bestScore.ToString();
		scoreLabel.text = score.ToString();
	}

	//액션 가능한거를 표시한다.
	public void runNeedCoinAction()
	{
		if(_isNeedCoinAction == true)
			return;

		_isNeedCoinAction = true;

		StartCoroutine(needCoinAction());
	}

	void _initContinueCoinLabel()
	{
		gemLabel.color = Color.white;
		gemLabel.GetComponent<TweenColor>().enabled = false;

		_isNeedCoinAction = false;
	}

	//필요한 코인 나타내기
	IEnumerator needCoinAction()
	{
		// Flashes the label through its TweenColor for about 0.5 seconds of summed frame time,
		// then restores white and clears the guard.
		float nowTime = 0.0f;

		gemLabel.GetComponent<TweenColor>().enabled = true;

		while(true)
		{
			if(nowTime >= 0.5f)
			{
				_initContinueCoinLabel();
				break;
			}

			nowTime += Time.deltaTime;

			yield return new WaitForFixedUpdate();
		}
	}

	void _updateCoinLabel()
	{
		coinLabel.text = GameData.getInstance().playData.coinCount.ToString();
	}

	void _updateGemLabel()
	{
		// The gem label shows the coin count, which is the currency onSelectBuy spends.
		gemLabel.text = GameData.getInstance().playData.coinCount.ToString();
	}

	public void onSelectVideo()
	{
		AnalyticsManager.getInstance().sendFirebase(AnalyticsManager.ANALYTICS_CATEGORY.ads,
		                                            AnalyticsManager.ANALYTICS_ACTION.video,
		                                            AnalyticsManager.ANALYTICS_LABEL.continue_popup );

		AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.ads,
		                                            AnalyticsManager.ANALYTICS_ACTION.video,
		                                            AnalyticsManager.ANALYTICS_LABEL.continue_popup );

		GameData.getInstance().showVideoAds( _completeVideoAds ); 
	}

	void _completeVideoAds( bool isComplete )
	{
		// Only a fully watched ad continues the run. Any other result takes the close path and
		// shows the results.
		if( isComplete == true )
		{
			this.gameObject.SetActive( false );
			_onContinue();
		}
		else
			onSelectClose();
	}
	

	public void onSelectBuy()
	{
		// For example, with 120 coins and a price of 100, 20 coins remain and the run continues.
		// With 80 coins nothing is spent and the label flashes.
		if( GameData.getInstance().playData.coinCount >= GameData.getInstance().CONTINUE_PRICE )
		{
			GameData.getInstance().playData.coinCount -= GameData.getInstance().CONTINUE_PRICE;
			GameData.getInstance().updateCoinCount( true );

			AnalyticsManager.getInstance().sendGoogleAnalytics(AnalyticsManager.ANALYTICS_CATEGORY.coin_use,
			                                                   AnalyticsManager.ANALYTICS_ACTION.coin_continue,
			                                                   "continue" );	
			
			this.gameObject.SetActive( false );
			_onContinue();
		}
		else
			runNeedCoinAction();
	}

	public void onSelectClose()
	{
		this.gameObject.SetActive( false );
		_showResult();
	}
}
