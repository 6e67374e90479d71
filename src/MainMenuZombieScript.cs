/*
 * Plays the "idle" animation clip at half speed from start.
 */
using UnityEngine;
using System;

[Serializable]
public class MainMenuZombieScript : MonoBehaviour
{
    public virtual void Start(){
        GetComponent<Animation>()["idle"].speed = 0.5f;
    }
}
