using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// After a paid gem purchase, the "Purchase Successful" popup asks to share it on Facebook; the
/// share pays a tenth of the gems through FacebookManager.postAuto. Both answers are reported.
/// </summary>
public class InduceManager : MonoBehaviour {

	public static InduceManager instance;

	GameManager GM;
	SoundManager SM;

	[SerializeField] private GameObject popupPurchased;
	[SerializeField] private Text txtTitle;
	[SerializeField] private Text txtMessage;
	[SerializeField] private Text txtBtnYes;
	[SerializeField] private Text txtBtnNo;

	private int purchasedDia;

	void Awake() {
		instance = this;
	}

	void Start() {
		setup();
		popupPurchased.SetActive(false);
	}

	void setup() {
		GM = GameManager.instance;
		SM = SoundManager.instance;
	}

	public void inducePurchased(int _dia) {
		purchasedDia = _dia;

		LanguageManager _LM = LanguageManager.instance;
		txtTitle.text = _LM.getText(LanguageManager.TEXTKEY.popup_induce_purchased_title);
		txtMessage.text = _LM.getText(LanguageManager.TEXTKEY.popup_induce_purchased_message);
		txtBtnYes.text = _LM.getText(LanguageManager.TEXTKEY.popup_induce_purchased_btnYes);
		txtBtnNo.text = _LM.getText(LanguageManager.TEXTKEY.popup_induce_purchased_btnNo);

		popupPurchased.SetActive(true);
		popupPurchased.transform.SetAsLastSibling();
		GM.takeFocus(GameManager.UI_FOCUS.popupInduce);
	}

	// Share button
	public void onShare() {
		hide();
		SM.playSFX(SoundManager.SFX.click, false);
		FacebookManager.instance.postAuto(purchasedDia);
		AnalyticsManager.instance.report(AnalyticsManager.INDUCE.sharePurchased, true);
	}

	// Later button
	public void onLater() {
		hide();
		SM.playSFX(SoundManager.SFX.back, false);
		AnalyticsManager.instance.report(AnalyticsManager.INDUCE.sharePurchased, false);
	}

	void hide() {
		popupPurchased.SetActive(false);
		GM.releaseFocus();
	}
}
