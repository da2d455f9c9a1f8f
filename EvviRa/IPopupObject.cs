/*
 * Defines the codes a popup closes with, the kinds of popup that can be requested, and the
 * delegate that signals a popup has closed.
 */
using System;

namespace EvviRa
{
    public enum PopupResult
    {
        /// <summary>
        /// Custom means the real code is kept in PopupResultObject.CustomResultCode.
        /// </summary>
        Custom = -1,
        Ok = 0,
        /// <summary>
        /// Ok and Yes share the value 0, so a stored result cannot tell them apart.
        /// </summary>
        Yes = 0,
        No = 1,
        Cancel = 2
    }

    public enum PopupType
    {
        Custom = -1,
        OkOnly = 0,
        OkCancel,
        YesNo,
        YesNoCancel,
        Progress
    }

    public delegate void PopupCompetedDelegate(object sender, EventArgs e);


}
