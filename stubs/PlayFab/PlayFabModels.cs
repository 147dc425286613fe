// Stand-in for the PlayFab SDK's request/result models that the game names.
using System.Collections.Generic;

namespace PlayFab.SharedModels {
    public class PlayFabRequestCommon { }
}

namespace PlayFab.ClientModels {
    using PlayFab.SharedModels;

    public class LoginWithCustomIDRequest : PlayFabRequestCommon {
        public string TitleId;
        public bool? CreateAccount;
        public string CustomId;
    }

    /// <summary>
    /// This is empty here; the SDK's login result carries fields such as PlayFabId and
    /// SessionTicket.
    /// </summary>
    public class LoginResult { }

    public class GetTitleDataRequest : PlayFabRequestCommon {
        public List<string> Keys;
    }

    public class GetTitleDataResult {
        public Dictionary<string, string> Data;
    }

    public class GetContentDownloadUrlRequest : PlayFabRequestCommon {
        public string Key;
    }

    public class GetContentDownloadUrlResult {
        public string URL;
        /// <summary>The request this result answers.</summary>
        public PlayFabRequestCommon Request;
    }
}

namespace PlayFab.AdminModels {
    using PlayFab.SharedModels;

    public class GetContentListRequest : PlayFabRequestCommon { }

    public class GetContentListResult {
        public List<ContentInfo> Contents;
    }

    public class ContentInfo {
        public string Key;
    }
}
