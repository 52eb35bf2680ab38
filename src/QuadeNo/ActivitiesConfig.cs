using System.Collections;
using System.IO;
using System.Xml;

namespace QuadeNo
{
    public class SActivityTemplate
    {
        public ushort wActivityId;
        /// <summary>
        /// activityName, activityInfo and openTime are string ids, resolved through LanguageManager.
        /// </summary>
        public string activityName;
        public string activityInfo;
        public string openTime;
        public ushort wLevel;
        /// <summary>
        /// 0 = no limit.
        /// </summary>
        public uint dwActivityNum;
        /// <summary>
        /// 0 = per day, 1 = per week.
        /// </summary>
        public int nCircleType;
        public uint dwIcon;
        public bool isGuild;
        public uint dwParam;
        /// <summary>
        /// Resources path of the dialog the activity's button opens.
        /// </summary>
        public string prefabForBtn;
    }

    /// <summary>
    /// activity.xml: one child element of the root per activity, its values in attributes.
    /// Keyed by wActivityId.
    /// </summary>
    public class ActivitiesConfig : QuadeNoConfigBase
    {
        Hashtable m_activities = new Hashtable();

        public override bool LoadConfigFromFile(string strFile)
        {
            return LoadConfigFromText(File.ReadAllText(strFile));
        }

        public override bool LoadConfigFromText(string text)
        {
            this.m_activities.Clear();

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(text);

            foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;

                SActivityTemplate act = new SActivityTemplate();
                act.wActivityId = ushort.Parse(node.Attributes["id"].Value);
                act.activityName = node.Attributes["name"].Value;
                act.activityInfo = node.Attributes["info"].Value;
                act.openTime = node.Attributes["openTime"].Value;
                act.wLevel = ushort.Parse(node.Attributes["level"].Value);
                act.dwActivityNum = uint.Parse(node.Attributes["num"].Value);
                act.nCircleType = int.Parse(node.Attributes["circleType"].Value);
                act.dwIcon = uint.Parse(node.Attributes["icon"].Value);
                act.isGuild = node.Attributes["guild"].Value != "0";
                act.dwParam = uint.Parse(node.Attributes["param"].Value);
                act.prefabForBtn = node.Attributes["prefab"].Value;

                this.m_activities.Add(act.wActivityId, act);
            }
            return true;
        }

        public Hashtable ActivityInfo
        {
            get { return m_activities; }
        }
    }
}
