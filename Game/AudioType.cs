//音效种类，AudioController.clips 按它的顺序排列
public enum AudioType
{
	UI_BTN,
	UI_BTN1,
	UI_BUY,
	UI_pophit,
	UI_star,
	UI_gameover_suc,
	UI_gameover_fail,
	/// <summary>
	/// AudioController.play moves Game_BG to channel 1 and Engine to channel 2, both looping.
	/// </summary>
	Game_BG,
	Engine
}
