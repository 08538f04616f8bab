/*
 * Position and Euler angles for one hangar plane model.
 */
using UnityEngine;
//机库中飞机模型的位置和角度
public struct PosRot
{
	public Vector3 pos;
	public Vector3 rot;
}
