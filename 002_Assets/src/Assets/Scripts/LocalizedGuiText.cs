/*
 * Inspector-set pairing of a localization key with the TextMesh it fills.
 */
using System;
using UnityEngine;

[Serializable]
public class LocalizedGuiText
{
    #region Fields

    public string StringKey;
    public TextMesh GuiText;
    public bool allUpperCase;

    #endregion
}
