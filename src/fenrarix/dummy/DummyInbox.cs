using UnityEngine;

namespace fenrarix.dummy {
	/// <summary>
	/// A mailbox message. All values are set only by the constructor.
	/// </summary>
	public class DummyInbox {
		public DummyInbox(int id, string uid, string profile_pic_uid, string title, string description, 
			int bg_type, int chip, string created_datetime, 
			bool is_see, string see_datetime, bool is_ok, string ok_datetime) {
			this.id = id;

			// 보낸사람
			this.uid = uid;
			this.profile_pic_uid = profile_pic_uid;

			this.title = title;
			this.description = description;

			// bg_type 및 chip이 0이 아닐시에는
			// 보상증정우편함이라고 알려줘야한다.
			this.bg_type = bg_type;
			this.chip = chip;

			// 우편작성일
			this.created_datetime = created_datetime;

			this.is_see = is_see;
			this.see_datetime = see_datetime;
			this.is_ok = is_ok;
			this.ok_datetime = ok_datetime;
		}
		// 우편번호
		public int id { get; private set; }

		// 보낸사람
		public string uid { get; private set; }
		public string profile_pic_uid { get; private set; }

		public string title { get; private set; }
		public string description { get; private set; }

		// 보상우편이라면
		public int bg_type { get; private set; }
		public int chip { get; private set; }
		

		// 우편생성일
		public string created_datetime { get; private set; }

		// 읽기(표시용)
		public bool is_see { get; private set; }
		public string see_datetime { get; private set; }

		// 확인(클릭용)
		public bool is_ok { get; private set; }
		public string ok_datetime { get; private set; }
	}
}
