/*
 * Row widgets; new name hides the inherited object name property.
 */
using UnityEngine;
//排名表的一行：名字、击落、阵亡和底图
public class UIfightinfo : MonoBehaviour
{
	public new UILabel name;
	public UILabel kill;
	public UILabel death;
	public UISprite bg;
}
