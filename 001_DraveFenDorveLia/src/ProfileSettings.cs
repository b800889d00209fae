using System;
using System.Collections.Generic;
using System.Drawing;

namespace DraveFen.DorveLia
{
    // Parts of the user's profile (UserProfile) that the first commit names and lacks, written from their callers.

    /// <summary>How charts are drawn and handled.</summary>
    [Serializable]
    public class ChartOptions
    {
    }

    /// <summary>The cloud service account and its automatic actions.</summary>
    [Serializable]
    public class DraveFenOnlineSettings
    {
    }

    /// <summary>The user's own server for uploads.</summary>
    [Serializable]
    public class UserServerSettings
    {
    }
}
