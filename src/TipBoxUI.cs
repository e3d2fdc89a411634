/*
 * Centres itself near mid-screen when built, plays the t_noads transition and disposes itself when
 * that finishes.
 */
using FairyGUI;
using UnityEngine;

public class TipBoxUI : GComponent
{
    public override void ConstructFromXML(FairyGUI.Utils.XML cxml)
    {
        base.ConstructFromXML(cxml);

        this.position = new Vector3(GRoot.inst.width / 2 - 50, GRoot.inst.height / 2 , -1000);

        GetTransition("t_noads").Play(() =>
        {
            Dispose();
        });
    }
}
