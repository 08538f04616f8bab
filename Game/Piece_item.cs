/*
 * Part icon (sprite GY_SP_ plus the part id) with its count; a click opens the part detail on the
 * game UI when loadlevel is 2, otherwise on the menu UI.
 */
using UnityEngine;
//碎片图标和数量，点击弹出碎片说明（游戏里或菜单里）
public class Piece_item : MonoBehaviour
{
	public UISprite pieceflag;
	public UILabel numlabel;
	PieceData curpiece;

	public void enable(PieceData pd,int num)
	{
		curpiece = pd;
		pieceflag.spriteName = "GY_SP_"+pd.id;
		numlabel.text = "x"+num;
		UIEventListener.Get(gameObject).onClick = OnClickItem;
	}

	void OnClickItem(GameObject btn)
	{
		if (MidLoading.loadlevel == 2)
			GameUIController.instance.enable_pieceui(curpiece);
		else
			MenuUIController.instance.enable_pieceui(curpiece);
	}
}
