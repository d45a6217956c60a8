using System;
using System.Reflection;
using UnityEngine;

[Obfuscation(Exclude = true)]
public class BuyButtonCommands : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    [Obfuscation(Exclude = true)]
    public void on_click()
	{
		// The product id comes from the object's name: the part after the first underscore follows
		// "pack_", so the name must contain an underscore.
		if(gameObject.name.StartsWith("Button (buy)"))
		{
			string[] split = gameObject.name.Split('_');
			OpenIABSlots.purchaseProduct("pack_" + split[1]);
		}
	}
}
