/*
 * Holds a user's uid, fixed at construction, and a name that can be changed later through its
 * setter.
 */
using UnityEngine;

namespace fenrarix.user
{
    /// <summary>
    /// 사용자 정보
    /// </summary>
    public class FENRARIXUser
    {
		private string m_uid;
		private string m_name;

		public FENRARIXUser(string uid, string name) {
			m_uid 	= uid;
			m_name 	= name;
		}

		public string uid {
			get { return m_uid; }
		}

		public string name {
			get { return m_name; }
			set { m_name = value; }
		}
	}
}
