/*
 * Stack of game-screen states: changing to the current state does nothing, otherwise the old state
 * is pushed unless it already tops the stack, and going back pops into curstate or does nothing
 * when the stack is empty.
 */
using UnityEngine;
using System.Collections.Generic;
//游戏场景的界面状态栈，同 MenuBackController：飞行界面是底层状态
public class gamebackctl : MonoInstance<gamebackctl>
{
	public GameUIState curstate = GameUIState.mainui;
	public List<GameUIState> prestate = new List<GameUIState>();

	//同一状态不重复入栈
	public void ChangeGameUIstate(GameUIState newstate)
	{
		if (curstate == newstate)
			return;
		if (prestate.Count == 0 || prestate[prestate.Count-1] != curstate)
		{
			prestate.Add(curstate);
		}
		curstate = newstate;
	}

	public void BackGameUIstate()
	{
		if (prestate.Count > 0)
		{
			curstate = prestate[prestate.Count-1];
			prestate.RemoveAt(prestate.Count-1);
		}
	}
}
