/*
 * Declares the gun kinds and the three loading phases as serializable enums.
 */
using System;

[System.Serializable]
public enum GunType : int
{
	Pistol,
	MachineGun,
	Rifle,
	Shotgun
}

[System.Serializable]
public enum LoadingState : int
{
	Enter,
	Main,
	Exit
}
