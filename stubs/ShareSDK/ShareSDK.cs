// Stand-in for the ShareSDK sharing plug-in (cn.sharesdk.unity3d). No share platform is reachable
// here: the content is printed and the handler answers Success with the content it was given.
using System;
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum ResponseState { Begin = 0, Success = 1, Fail = 2, Cancel = 3 }

    public enum PlatformType { Unknown = 0, SinaWeibo = 1, QQ = 24, WeChat = 22, WeChatMoments = 23 }

    public class ShareContent
    {
        readonly Hashtable content = new Hashtable();

        internal Hashtable Content { get { return content; } }

        public void SetText(string text) { content["text"] = text; }
        public void SetImagePath(string imagePath) { content["imagePath"] = imagePath; }
        public void SetTitle(string title) { content["title"] = title; }
        public void SetTitleUrl(string titleUrl) { content["titleUrl"] = titleUrl; }
        public void SetSite(string site) { content["site"] = site; }
        public void SetSiteUrl(string siteUrl) { content["siteUrl"] = siteUrl; }
        public void SetUrl(string url) { content["url"] = url; }
        public void SetShareType(int shareType) { content["shareType"] = shareType; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler shareHandler;
        int reqID;

        /// <summary>
        /// The platform list would open here; the share goes through at once.
        /// </summary>
        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            reqID++;
            foreach (DictionaryEntry entry in content.Content) Console.WriteLine("ShareSDK.ShowPlatformList: " + entry.Key + " = " + entry.Value);
            if (shareHandler != null) shareHandler(reqID, ResponseState.Success, platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.Unknown, content.Content);
            return reqID;
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return LitJson.JsonMapper.ToJson(json);
        }
    }
}
