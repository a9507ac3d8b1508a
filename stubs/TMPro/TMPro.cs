// Stand-in for TextMeshPro (namespace TMPro): a text component that keeps its text (nothing is
// drawn) and finds the <link="id">...</link> tags in it. With no layout there is no geometry to
// hit: FindIntersectingLink treats the whole text as its first link (-1 when it has none).
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        public string text = "";
        public TMP_TextInfo textInfo { get { return new TMP_TextInfo(text); } }
    }

    public class TMP_TextInfo
    {
        static readonly Regex link = new Regex("<link=[\"']?([^\"'>]*)[\"']?>(.*?)</link>", RegexOptions.Singleline);
        public TMP_LinkInfo[] linkInfo;
        public int linkCount { get { return linkInfo.Length; } }

        internal TMP_TextInfo(string text)
        {
            MatchCollection m = link.Matches(text ?? "");
            linkInfo = new TMP_LinkInfo[m.Count];
            for (int i = 0; i < m.Count; i++) linkInfo[i] = new TMP_LinkInfo { id = m[i].Groups[1].Value, linkText = m[i].Groups[2].Value };
        }
    }

    public struct TMP_LinkInfo
    {
        internal string id, linkText;
        public string GetLinkID() { return id; }
        public string GetLinkText() { return linkText; }
    }

    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TextMeshProUGUI text, Vector3 position, Camera camera)
        {
            return text.textInfo.linkCount > 0 ? 0 : -1;
        }
    }
}
