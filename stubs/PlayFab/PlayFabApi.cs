// Stand-in for the PlayFab SDK: serves one title from a local folder (TitleData.json, Content/), no network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PlayFab.AdminModels;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab {
    public static class PlayFabSettings {
        public static string TitleId;
        public static string DeveloperSecretKey;
        /// <summary>The title's folder: TitleData.json ({key: string value}) and Content/ (files; key = path inside it).</summary>
        public static string LocalTitleFolder = Path.Combine(AppContext.BaseDirectory, "PlayFabTitle");
    }

    public class PlayFabError {
        public string Error;
        public string ErrorMessage;
    }

    public static class PlayFabClientAPI {
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> onSuccess, Action<PlayFabError> onError) {
            // This answers within the call and ignores CustomId and CreateAccount. The SDK calls
            // back only after a server round trip, and it fails for an unknown custom id when
            // CreateAccount is not set.
            LocalTitle.Answer(onSuccess, onError, () => {
                if (!Directory.Exists(PlayFabSettings.LocalTitleFolder)) throw new FileNotFoundException("Title not found: " + request.TitleId);
                return new LoginResult();
            });
        }

        /// <summary>Keys not in the title data are left out of Data, as the service does.</summary>
        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> onSuccess, Action<PlayFabError> onError) {
            LocalTitle.Answer(onSuccess, onError, () => {
                var all = SimpleJson.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(LocalTitle.PathOf("TitleData.json")));
                return new GetTitleDataResult { Data = all.Where(p => request.Keys == null || request.Keys.Contains(p.Key)).ToDictionary(p => p.Key, p => p.Value) };
            });
        }

        public static void GetContentDownloadUrl(GetContentDownloadUrlRequest request, Action<GetContentDownloadUrlResult> onSuccess, Action<PlayFabError> onError) {
            LocalTitle.Answer(onSuccess, onError, () => {
                string path = LocalTitle.PathOf("Content", request.Key);
                if (!File.Exists(path)) throw new FileNotFoundException("Content not found: " + request.Key);
                // This gives a file: address of the local copy, where the service gives an https
                // download address.
                return new GetContentDownloadUrlResult { URL = new Uri(path).AbsoluteUri, Request = request };
            });
        }
    }

    public static class PlayFabAdminAPI {
        public static void GetContentList(GetContentListRequest request, Action<GetContentListResult> onSuccess, Action<PlayFabError> onError) {
            LocalTitle.Answer(onSuccess, onError, () => {
                string root = LocalTitle.PathOf("Content");
                return new GetContentListResult {
                    Contents = Directory.GetFiles(root, "*", SearchOption.AllDirectories)
                        .Select(f => new ContentInfo { Key = Path.GetRelativePath(root, f).Replace('\\', '/') })
                        .OrderBy(c => c.Key, StringComparer.Ordinal).ToList()
                };
            });
        }
    }

    static class LocalTitle {
        public static string PathOf(params string[] parts) {
            return Path.Combine(new[] { PlayFabSettings.LocalTitleFolder }.Concat(parts).ToArray());
        }

        /// <summary>Calls back at once; a failure goes to onError, and an exception in a callback is logged, as the SDK does.</summary>
        public static void Answer<T>(Action<T> onSuccess, Action<PlayFabError> onError, Func<T> serve) {
            T result;
            PlayFabError error = null;
            try {
                result = serve();
            } catch (Exception e) {
                result = default(T);
                // The error here is one of two strings, picked by the exception's type. The SDK's
                // PlayFabError carries the service's own PlayFabErrorCode enum value.
                error = new PlayFabError { Error = e is IOException ? "NotFound" : "InvalidParams", ErrorMessage = e.Message };
            }
            try {
                if (error == null) onSuccess(result); else onError(error);
            } catch (Exception e) {
                Debug.LogError(e.ToString());
            }
        }
    }
}
