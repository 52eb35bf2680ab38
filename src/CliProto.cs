/*
 * Builds, for each CliProto instance, two lookup tables keyed by integer command number: one maps
 * a number to an EncodeDelegate and the other maps the same number to a DecodeDelegate. Code that
 * holds a command number can then fetch the matching routine from a table instead of branching
 * over every message type. The constructor fills both tables in pairs, one block per number, and
 * each block adds the encoder and the decoder under the same key. The numbers run from 1000 to
 * 2151 with gaps. A number that is never added comes back as null from either table. Because
 * Hashtable.Add rejects a key that is already present, a number added twice makes construction
 * throw.
 */
using System.Collections;
/// <summary>
/// CliProto 类
/// 消息结构 [cmd(2byte)][msglen(2byte)][msgbody(length varies)]
/// 其中msglen 存储的是整个包的长度, msgbody 是可选的
/// </summary>
public partial class CliProto
{
	/// <summary>
	/// Maps boxed int command numbers to EncodeDelegate objects stored as plain object, so a caller
	/// has to cast an entry back to EncodeDelegate before invoking it. The non-generic Hashtable
	/// indexer returns null for an absent key instead of throwing. A missing registration therefore
	/// shows up as a null delegate after the cast, and invoking that null delegate throws
	/// NullReferenceException.
	/// </summary>
	Hashtable EncodeMethod = new Hashtable();
	/// <summary>
	/// Receives exactly the keys that EncodeMethod receives, because the constructor adds to both
	/// tables inside the same block. Keys are boxed Int32 values. A lookup whose key is boxed as
	/// another integer type, for example (ushort)1002 or (short)1002, compares unequal to the
	/// stored Int32 and returns null even though the value matches.
	/// </summary>
	Hashtable DecodeMethod = new Hashtable();

	// 网络数据
	private NetData m_oData = new NetData();

    /// <summary>
    /// Field initializers run before this body, so both Hashtables and m_oData already exist when
    /// the first Add call executes. Each CliProto instance builds its own tables and its own
    /// delegate objects, so creating several instances repeats the full registration every time.
    /// Hashtable supports many concurrent readers alongside one writer, so reading the tables from
    /// several threads after this constructor returns is supported only while nothing else adds to
    /// them.
    /// </summary>
    public CliProto()
    {
		//[req_cs1000]CS_HEARTBEAT = 1000;
		EncodeDelegate tempA1000 = new EncodeDelegate(EncodeCG_HEARTBEAT);
		// Each block below follows the same pattern: it wraps a method pair with matching names in
		// an EncodeDelegate and a DecodeDelegate, then adds both under one number. Delegate
		// construction checks the method signature at compile time, so a routine whose parameters
		// or return type do not fit the delegate stops the build rather than failing later at
		// lookup.
		DecodeDelegate tempB1000 = new DecodeDelegate(DecodeCG_HEARTBEAT);
		// Hashtable.Add throws ArgumentException when the key already exists, so adding 1000 a
		// second time here would abort the constructor and leave no usable instance. By contrast,
		// the indexer form EncodeMethod[1000] = tempA1000 would silently overwrite the earlier
		// entry. Keeping Add means an accidental duplicate number fails loudly.
		EncodeMethod.Add(1000, tempA1000);
		// Adding the decoder under the same key as the encoder keeps the two tables symmetric.
		// Whichever direction a command is used in, both an encode routine and a decode routine
		// can be found for its number.
		DecodeMethod.Add(1000, tempB1000);

		//[req_cs1001]CS_LOGIN_REQ = 1001;
		EncodeDelegate tempA1001 = new EncodeDelegate(EncodeCG_LOGIN_REQ);
		// The literal 1001 is an int and is boxed as Int32 when added. Every number added in this
		// constructor lies between 1000 and 2151. That range fits in a 16-bit field whether it is
		// read as signed (up to 32767) or unsigned (up to 65535), so no key loses bits if the
		// number is carried in two bytes.
		DecodeDelegate tempB1001 = new DecodeDelegate(DecodeCG_LOGIN_REQ);
		// Blocks alternate between CG-named and GC-named method pairs. Both kinds land in the same
		// two tables and are told apart only by their number, so 1001 and 1002 are unrelated keys
		// as far as the table is concerned.
		EncodeMethod.Add(1001, tempA1001);
		DecodeMethod.Add(1001, tempB1001);

		//[rsp_sc1002]SC_LOGIN_ACK = 1002;
		EncodeDelegate tempA1002 = new EncodeDelegate(EncodeGC_LOGIN_ACK);
		// Binds 1002 to the GC_LOGIN_ACK encoder and decoder. Nothing in the table links this
		// entry to 1001; any pairing of request and reply numbers lives outside these tables.
		DecodeDelegate tempB1002 = new DecodeDelegate(DecodeGC_LOGIN_ACK);
		EncodeMethod.Add(1002, tempA1002);
		DecodeMethod.Add(1002, tempB1002);

		//[req_cs1003]CS_RELOGIN_REQ = 1003;
		EncodeDelegate tempA1003 = new EncodeDelegate(EncodeCG_RELOGIN_REQ);
		// Hashtable does not keep insertion order. Enumerating either table can yield 1003 before
		// or after 1002 or any other key, so code that needs the numbers in ascending order has to
		// sort the keys itself.
		DecodeDelegate tempB1003 = new DecodeDelegate(DecodeCG_RELOGIN_REQ);
		EncodeMethod.Add(1003, tempA1003);
		DecodeMethod.Add(1003, tempB1003);

		//[rsp_sc1004]SC_RELOGIN_ACK = 1004;
		EncodeDelegate tempA1004 = new EncodeDelegate(EncodeGC_RELOGIN_ACK);
		// The order of blocks inside the constructor has no effect on lookups. Moving this block
		// elsewhere changes nothing as long as 1004 is still added exactly once to each table.
		DecodeDelegate tempB1004 = new DecodeDelegate(DecodeGC_RELOGIN_ACK);
		EncodeMethod.Add(1004, tempA1004);
		DecodeMethod.Add(1004, tempB1004);

		//[req_cs1005]CS_LOGOUT_REQ = 1005;
		EncodeDelegate tempA1005 = new EncodeDelegate(EncodeCG_LOGOUT_REQ);
		// The tempA/tempB locals only hold each delegate until it is added. After the two Add
		// calls, the tables hold the only references that outlive the constructor.
		DecodeDelegate tempB1005 = new DecodeDelegate(DecodeCG_LOGOUT_REQ);
		EncodeMethod.Add(1005, tempA1005);
		DecodeMethod.Add(1005, tempB1005);

		//[rsp_sc1006]SC_LOGOUT_ACK = 1006;
		EncodeDelegate tempA1006 = new EncodeDelegate(EncodeGC_LOGOUT_ACK);
		// Looking up 1006 returns the delegate object created here, typed as object. Casting it
		// with (DecodeDelegate)DecodeMethod[1006] recovers the callable form, while a cast to the
		// wrong delegate type throws InvalidCastException.
		DecodeDelegate tempB1006 = new DecodeDelegate(DecodeGC_LOGOUT_ACK);
		EncodeMethod.Add(1006, tempA1006);
		DecodeMethod.Add(1006, tempB1006);

		//[req_sc1007]SC_NEED_CREATE_NTF = 1007;
		EncodeDelegate tempA1007 = new EncodeDelegate(EncodeGC_NEED_CREATE_NTF);
		// Binds 1007 to the GC_NEED_CREATE_NTF methods. What the tables return for 1007 depends
		// only on the two delegates built here, whatever the tag above calls it.
		DecodeDelegate tempB1007 = new DecodeDelegate(DecodeGC_NEED_CREATE_NTF);
		EncodeMethod.Add(1007, tempA1007);
		DecodeMethod.Add(1007, tempB1007);

		//[req_cs1008]CS_CREATE_REQ = 1008;
		EncodeDelegate tempA1008 = new EncodeDelegate(EncodeCG_CREATE_REQ);
		// Binds 1008 to the CG_CREATE_REQ pair. Changing either method name here changes which
		// routine runs for 1008, with no other registration step needed.
		DecodeDelegate tempB1008 = new DecodeDelegate(DecodeCG_CREATE_REQ);
		EncodeMethod.Add(1008, tempA1008);
		DecodeMethod.Add(1008, tempB1008);

		//[rsp_sc1009]SC_CREATE_ACK = 1009;
		EncodeDelegate tempA1009 = new EncodeDelegate(EncodeGC_CREATE_ACK);
		DecodeDelegate tempB1009 = new DecodeDelegate(DecodeGC_CREATE_ACK);
		EncodeMethod.Add(1009, tempA1009);
		DecodeMethod.Add(1009, tempB1009);

		//[req_sc1010]SC_NTF_PACKET = 1010;
		EncodeDelegate tempA1010 = new EncodeDelegate(EncodeGC_NTF_PACKET);
		// 1010 and 1011 bind to different method pairs even though their names are close. Each
		// number is an independent key with its own two delegates.
		DecodeDelegate tempB1010 = new DecodeDelegate(DecodeGC_NTF_PACKET);
		EncodeMethod.Add(1010, tempA1010);
		DecodeMethod.Add(1010, tempB1010);

		//[req_sc1011]SC_CMDNTF_PACKET = 1011;
		EncodeDelegate tempA1011 = new EncodeDelegate(EncodeGC_CMDNTF_PACKET);
		DecodeDelegate tempB1011 = new DecodeDelegate(DecodeGC_CMDNTF_PACKET);
		EncodeMethod.Add(1011, tempA1011);
		DecodeMethod.Add(1011, tempB1011);

		//[req_sc1012]SC_VIPCMDNTF_PACKET = 1012;
		EncodeDelegate tempA1012 = new EncodeDelegate(EncodeGC_VIPCMDNTF_PACKET);
		// Binds 1012 to the GC_VIPCMDNTF_PACKET pair. Like every other entry, it is reachable only
		// through the integer key 1012.
		DecodeDelegate tempB1012 = new DecodeDelegate(DecodeGC_VIPCMDNTF_PACKET);
		EncodeMethod.Add(1012, tempA1012);
		DecodeMethod.Add(1012, tempB1012);

		//[req_cs1013]CS_BIND_ACCOUNT_REQ = 1013;
		EncodeDelegate tempA1013 = new EncodeDelegate(EncodeCG_BIND_ACCOUNT_REQ);
		// Binds 1013 to the CG_BIND_ACCOUNT_REQ pair. The unbind variants are separate keys (1015
		// and 1016) with their own delegates.
		DecodeDelegate tempB1013 = new DecodeDelegate(DecodeCG_BIND_ACCOUNT_REQ);
		EncodeMethod.Add(1013, tempA1013);
		DecodeMethod.Add(1013, tempB1013);

		//[rsp_sc1014]SC_BIND_ACCOUNT_ACK = 1014;
		EncodeDelegate tempA1014 = new EncodeDelegate(EncodeGC_BIND_ACCOUNT_ACK);
		DecodeDelegate tempB1014 = new DecodeDelegate(DecodeGC_BIND_ACCOUNT_ACK);
		EncodeMethod.Add(1014, tempA1014);
		DecodeMethod.Add(1014, tempB1014);

		//[req_cs1015]CS_UNBIND_ACCOUNT_REQ = 1015;
		EncodeDelegate tempA1015 = new EncodeDelegate(EncodeCG_UNBIND_ACCOUNT_REQ);
		DecodeDelegate tempB1015 = new DecodeDelegate(DecodeCG_UNBIND_ACCOUNT_REQ);
		EncodeMethod.Add(1015, tempA1015);
		DecodeMethod.Add(1015, tempB1015);

		//[rsp_sc1016]SC_UNBIND_ACCOUNT_ACK = 1016;
		EncodeDelegate tempA1016 = new EncodeDelegate(EncodeGC_UNBIND_ACCOUNT_ACK);
		DecodeDelegate tempB1016 = new DecodeDelegate(DecodeGC_UNBIND_ACCOUNT_ACK);
		EncodeMethod.Add(1016, tempA1016);
		DecodeMethod.Add(1016, tempB1016);

		//[req_cs1017]CS_LOGIN_CHOOSE_ROLE_REQ = 1017;
		EncodeDelegate tempA1017 = new EncodeDelegate(EncodeCG_LOGIN_CHOOSE_ROLE_REQ);
		// Binds 1017 to the CG_LOGIN_CHOOSE_ROLE_REQ pair. Adding a new login-related command
		// means adding one more block like this with an unused number, because Add rejects a
		// number already taken.
		DecodeDelegate tempB1017 = new DecodeDelegate(DecodeCG_LOGIN_CHOOSE_ROLE_REQ);
		EncodeMethod.Add(1017, tempA1017);
		DecodeMethod.Add(1017, tempB1017);

		//[rsp_sc1018]SC_LOGIN_CHOOSE_ROLE_ACK = 1018;
		EncodeDelegate tempA1018 = new EncodeDelegate(EncodeGC_LOGIN_CHOOSE_ROLE_ACK);
		DecodeDelegate tempB1018 = new DecodeDelegate(DecodeGC_LOGIN_CHOOSE_ROLE_ACK);
		EncodeMethod.Add(1018, tempA1018);
		DecodeMethod.Add(1018, tempB1018);

		//[req_cs1019]CS_GET_ROLE_LIST_REQ = 1019;
		EncodeDelegate tempA1019 = new EncodeDelegate(EncodeCG_GET_ROLE_LIST_REQ);
		DecodeDelegate tempB1019 = new DecodeDelegate(DecodeCG_GET_ROLE_LIST_REQ);
		EncodeMethod.Add(1019, tempA1019);
		DecodeMethod.Add(1019, tempB1019);

		//[rsp_sc1020]SC_GET_ROLE_LIST_ACK = 1020;
		EncodeDelegate tempA1020 = new EncodeDelegate(EncodeGC_GET_ROLE_LIST_ACK);
		DecodeDelegate tempB1020 = new DecodeDelegate(DecodeGC_GET_ROLE_LIST_ACK);
		EncodeMethod.Add(1020, tempA1020);
		DecodeMethod.Add(1020, tempB1020);

		//[req_cs1021]CS_NEW_LOGIN_REQ = 1021;
		EncodeDelegate tempA1021 = new EncodeDelegate(EncodeCG_NEW_LOGIN_REQ);
		// Binds 1021 to the CG_NEW_LOGIN_REQ pair. This is the last number in the first run:
		// nothing is added for 1022 through 1099, so EncodeMethod[1050] returns null and
		// DecodeMethod.ContainsKey(1050) is false.
		DecodeDelegate tempB1021 = new DecodeDelegate(DecodeCG_NEW_LOGIN_REQ);
		EncodeMethod.Add(1021, tempA1021);
		DecodeMethod.Add(1021, tempB1021);

		//[req_cs1100]CS_ROLEDATA_REQ = 1100;
		EncodeDelegate tempA1100 = new EncodeDelegate(EncodeCG_ROLEDATA_REQ);
		// The next run starts at 1100. Any number between 1022 and 1099 would have to be added by
		// a new block before either table can resolve it.
		DecodeDelegate tempB1100 = new DecodeDelegate(DecodeCG_ROLEDATA_REQ);
		EncodeMethod.Add(1100, tempA1100);
		DecodeMethod.Add(1100, tempB1100);

		//[rsp_sc1101]SC_ROLEDATA_ACK = 1101;
		EncodeDelegate tempA1101 = new EncodeDelegate(EncodeGC_ROLEDATA_ACK);
		DecodeDelegate tempB1101 = new DecodeDelegate(DecodeGC_ROLEDATA_ACK);
		EncodeMethod.Add(1101, tempA1101);
		DecodeMethod.Add(1101, tempB1101);

		//[rsp_sc1102]SC_EQUIPS_ACK = 1102;
		EncodeDelegate tempA1102 = new EncodeDelegate(EncodeGC_EQUIPS_ACK);
		// Binds 1102 to the GC_EQUIPS_ACK pair. 1101 through 1106 are consecutive keys with no
		// gaps between them.
		DecodeDelegate tempB1102 = new DecodeDelegate(DecodeGC_EQUIPS_ACK);
		EncodeMethod.Add(1102, tempA1102);
		DecodeMethod.Add(1102, tempB1102);

		//[rsp_sc1103]SC_SKILLS_ACK = 1103;
		EncodeDelegate tempA1103 = new EncodeDelegate(EncodeGC_SKILLS_ACK);
		DecodeDelegate tempB1103 = new DecodeDelegate(DecodeGC_SKILLS_ACK);
		EncodeMethod.Add(1103, tempA1103);
		DecodeMethod.Add(1103, tempB1103);

		//[rsp_sc1104]SC_ITEMS_ACK = 1104;
		EncodeDelegate tempA1104 = new EncodeDelegate(EncodeGC_ITEMS_ACK);
		DecodeDelegate tempB1104 = new DecodeDelegate(DecodeGC_ITEMS_ACK);
		EncodeMethod.Add(1104, tempA1104);
		DecodeMethod.Add(1104, tempB1104);

		//[rsp_sc1105]SC_FOLLOWS_INIT = 1105;
		EncodeDelegate tempA1105 = new EncodeDelegate(EncodeGC_FOLLOWS_INIT);
		DecodeDelegate tempB1105 = new DecodeDelegate(DecodeGC_FOLLOWS_INIT);
		EncodeMethod.Add(1105, tempA1105);
		DecodeMethod.Add(1105, tempB1105);

		//[rsp_sc1106]SC_FOLLOWERS_INIT = 1106;
		EncodeDelegate tempA1106 = new EncodeDelegate(EncodeGC_FOLLOWERS_INIT);
		DecodeDelegate tempB1106 = new DecodeDelegate(DecodeGC_FOLLOWERS_INIT);
		EncodeMethod.Add(1106, tempA1106);
		DecodeMethod.Add(1106, tempB1106);

		//[req_cs1107]CS_FOLLOW_OP_REQ = 1107;
		EncodeDelegate tempA1107 = new EncodeDelegate(EncodeCG_FOLLOW_OP_REQ);
		// Binds 1107 to the CG_FOLLOW_OP_REQ pair, registered between the GC entries 1106 and
		// 1108. Whether a pair is CG or GC does not affect where or how it is stored.
		DecodeDelegate tempB1107 = new DecodeDelegate(DecodeCG_FOLLOW_OP_REQ);
		EncodeMethod.Add(1107, tempA1107);
		DecodeMethod.Add(1107, tempB1107);

		//[rsp_sc1108]SC_FOLLOW_OP_ACK = 1108;
		EncodeDelegate tempA1108 = new EncodeDelegate(EncodeGC_FOLLOW_OP_ACK);
		DecodeDelegate tempB1108 = new DecodeDelegate(DecodeGC_FOLLOW_OP_ACK);
		EncodeMethod.Add(1108, tempA1108);
		DecodeMethod.Add(1108, tempB1108);

		//[rsp_sc1109]SC_FOLLOWER_OP_NTF = 1109;
		EncodeDelegate tempA1109 = new EncodeDelegate(EncodeGC_FOLLOWER_OP_NTF);
		DecodeDelegate tempB1109 = new DecodeDelegate(DecodeGC_FOLLOWER_OP_NTF);
		EncodeMethod.Add(1109, tempA1109);
		DecodeMethod.Add(1109, tempB1109);

		//[req_cs1110]CS_REG_DEVICE_TOKEN = 1110;
		EncodeDelegate tempA1110 = new EncodeDelegate(EncodeCG_REG_DEVICE_TOKEN);
		// Binds 1110 to the CG_REG_DEVICE_TOKEN pair. The key is the plain int 1110, so a caller
		// must look it up with an Int32 value, not a narrower integer type.
		DecodeDelegate tempB1110 = new DecodeDelegate(DecodeCG_REG_DEVICE_TOKEN);
		EncodeMethod.Add(1110, tempA1110);
		DecodeMethod.Add(1110, tempB1110);

		//[rsp_sc1111]SC_OTHER_VARIBLE_ACK = 1111;
		EncodeDelegate tempA1111 = new EncodeDelegate(EncodeGC_OTHER_VARIBLE_ACK);
		// Binds 1111 to the GC_OTHER_VARIBLE_ACK pair, spelled as the methods are named. After
		// this entry, 1112 through 1119 are left unregistered, and lookups for them return null.
		DecodeDelegate tempB1111 = new DecodeDelegate(DecodeGC_OTHER_VARIBLE_ACK);
		EncodeMethod.Add(1111, tempA1111);
		DecodeMethod.Add(1111, tempB1111);

		//[req_cs1120]CS_SETPOINT_REQ = 1120;
		EncodeDelegate tempA1120 = new EncodeDelegate(EncodeCG_SETPOINT_REQ);
		// The run resumes at 1120, so a decoder for 1115, for example, is null from DecodeMethod.
		DecodeDelegate tempB1120 = new DecodeDelegate(DecodeCG_SETPOINT_REQ);
		EncodeMethod.Add(1120, tempA1120);
		DecodeMethod.Add(1120, tempB1120);

		//[rsp_sc1121]SC_SETPOINT_ACK = 1121;
		EncodeDelegate tempA1121 = new EncodeDelegate(EncodeGC_SETPOINT_ACK);
		DecodeDelegate tempB1121 = new DecodeDelegate(DecodeGC_SETPOINT_ACK);
		EncodeMethod.Add(1121, tempA1121);
		DecodeMethod.Add(1121, tempB1121);

		//[req_sc1122]SC_LEVELUP_NTF = 1122;
		EncodeDelegate tempA1122 = new EncodeDelegate(EncodeGC_LEVELUP_NTF);
		// Binds 1122 to the GC_LEVELUP_NTF pair. Its tag reads req_sc, but only the number and the
		// delegates built here decide what the table holds.
		DecodeDelegate tempB1122 = new DecodeDelegate(DecodeGC_LEVELUP_NTF);
		EncodeMethod.Add(1122, tempA1122);
		DecodeMethod.Add(1122, tempB1122);

		//[req_sc1123]SC_ROLEDATA_SYNC = 1123;
		EncodeDelegate tempA1123 = new EncodeDelegate(EncodeGC_ROLEDATA_SYNC);
		DecodeDelegate tempB1123 = new DecodeDelegate(DecodeGC_ROLEDATA_SYNC);
		EncodeMethod.Add(1123, tempA1123);
		DecodeMethod.Add(1123, tempB1123);

		//[req_sc1124]SC_ROLEQWDATA_SYNC = 1124;
		EncodeDelegate tempA1124 = new EncodeDelegate(EncodeGC_ROLEQWDATA_SYNC);
		DecodeDelegate tempB1124 = new DecodeDelegate(DecodeGC_ROLEQWDATA_SYNC);
		EncodeMethod.Add(1124, tempA1124);
		DecodeMethod.Add(1124, tempB1124);

		//[req_sc1125]SC_BUFF_SYNC = 1125;
		EncodeDelegate tempA1125 = new EncodeDelegate(EncodeGC_BUFF_SYNC);
		// Binds 1125 to the GC_BUFF_SYNC pair. 1123, 1124 and 1125 are three separate keys with
		// separate delegates.
		DecodeDelegate tempB1125 = new DecodeDelegate(DecodeGC_BUFF_SYNC);
		EncodeMethod.Add(1125, tempA1125);
		DecodeMethod.Add(1125, tempB1125);

		//[rsp_sc1126]SC_CHAT_NTF = 1126;
		EncodeDelegate tempA1126 = new EncodeDelegate(EncodeGC_CHAT_NTF);
		DecodeDelegate tempB1126 = new DecodeDelegate(DecodeGC_CHAT_NTF);
		EncodeMethod.Add(1126, tempA1126);
		DecodeMethod.Add(1126, tempB1126);

		//[req_cs1127]CS_WORLD_CHAT_HISTORY_REQ = 1127;
		EncodeDelegate tempA1127 = new EncodeDelegate(EncodeCG_WORLD_CHAT_HISTORY_REQ);
		DecodeDelegate tempB1127 = new DecodeDelegate(DecodeCG_WORLD_CHAT_HISTORY_REQ);
		EncodeMethod.Add(1127, tempA1127);
		DecodeMethod.Add(1127, tempB1127);

		//[req_cs1128]CS_CHAT_SEND = 1128;
		EncodeDelegate tempA1128 = new EncodeDelegate(EncodeCG_CHAT_SEND);
		DecodeDelegate tempB1128 = new DecodeDelegate(DecodeCG_CHAT_SEND);
		EncodeMethod.Add(1128, tempA1128);
		DecodeMethod.Add(1128, tempB1128);

		//[req_cs1129]CS_GUILD_CHAT_HISTORY_REQ = 1129;
		EncodeDelegate tempA1129 = new EncodeDelegate(EncodeCG_GUILD_CHAT_HISTORY_REQ);
		// Binds 1129 to the CG_GUILD_CHAT_HISTORY_REQ pair. This closes the 1120s; 1130 through
		// 1199 are never added.
		DecodeDelegate tempB1129 = new DecodeDelegate(DecodeCG_GUILD_CHAT_HISTORY_REQ);
		EncodeMethod.Add(1129, tempA1129);
		DecodeMethod.Add(1129, tempB1129);

		//[req_cs1200]CS_BUY_ITEM_REQ = 1200;
		EncodeDelegate tempA1200 = new EncodeDelegate(EncodeCG_BUY_ITEM_REQ);
		// The shop run begins at 1200.
		DecodeDelegate tempB1200 = new DecodeDelegate(DecodeCG_BUY_ITEM_REQ);
		EncodeMethod.Add(1200, tempA1200);
		DecodeMethod.Add(1200, tempB1200);

		//[rsp_sc1201]SC_BUY_ITEM_ACK = 1201;
		EncodeDelegate tempA1201 = new EncodeDelegate(EncodeGC_BUY_ITEM_ACK);
		// Binds 1201 to the GC_BUY_ITEM_ACK pair. The next block adds 1203, so 1202 is absent:
		// EncodeMethod[1202] returns null, and the cast (EncodeDelegate)EncodeMethod[1202] also
		// yields null without throwing.
		DecodeDelegate tempB1201 = new DecodeDelegate(DecodeGC_BUY_ITEM_ACK);
		EncodeMethod.Add(1201, tempA1201);
		DecodeMethod.Add(1201, tempB1201);

		//[req_cs1203]CS_SELL_ITEM_REQ = 1203;
		EncodeDelegate tempA1203 = new EncodeDelegate(EncodeCG_SELL_ITEM_REQ);
		DecodeDelegate tempB1203 = new DecodeDelegate(DecodeCG_SELL_ITEM_REQ);
		EncodeMethod.Add(1203, tempA1203);
		DecodeMethod.Add(1203, tempB1203);

		//[rsp_sc1204]SC_SELL_ITEM_ACK = 1204;
		EncodeDelegate tempA1204 = new EncodeDelegate(EncodeGC_SELL_ITEM_ACK);
		DecodeDelegate tempB1204 = new DecodeDelegate(DecodeGC_SELL_ITEM_ACK);
		EncodeMethod.Add(1204, tempA1204);
		DecodeMethod.Add(1204, tempB1204);

		//[req_cs1205]CS_ITEM_USE_REQ = 1205;
		EncodeDelegate tempA1205 = new EncodeDelegate(EncodeCG_ITEM_USE_REQ);
		DecodeDelegate tempB1205 = new DecodeDelegate(DecodeCG_ITEM_USE_REQ);
		EncodeMethod.Add(1205, tempA1205);
		DecodeMethod.Add(1205, tempB1205);

		//[rsp_sc1206]SC_ITEM_USE_ACK = 1206;
		EncodeDelegate tempA1206 = new EncodeDelegate(EncodeGC_ITEM_USE_ACK);
		DecodeDelegate tempB1206 = new DecodeDelegate(DecodeGC_ITEM_USE_ACK);
		EncodeMethod.Add(1206, tempA1206);
		DecodeMethod.Add(1206, tempB1206);

		//[req_cs1207]CS_SKILL_STUDY_REQ = 1207;
		EncodeDelegate tempA1207 = new EncodeDelegate(EncodeCG_SKILL_STUDY_REQ);
		// Binds 1207 to the CG_SKILL_STUDY_REQ pair. 1203 through 1210 form one unbroken sequence
		// of keys.
		DecodeDelegate tempB1207 = new DecodeDelegate(DecodeCG_SKILL_STUDY_REQ);
		EncodeMethod.Add(1207, tempA1207);
		DecodeMethod.Add(1207, tempB1207);

		//[rsp_sc1208]SC_SKILL_STUDY_ACK = 1208;
		EncodeDelegate tempA1208 = new EncodeDelegate(EncodeGC_SKILL_STUDY_ACK);
		DecodeDelegate tempB1208 = new DecodeDelegate(DecodeGC_SKILL_STUDY_ACK);
		EncodeMethod.Add(1208, tempA1208);
		DecodeMethod.Add(1208, tempB1208);

		//[req_cs1209]CS_QUEST_TASK_DO_REQ = 1209;
		EncodeDelegate tempA1209 = new EncodeDelegate(EncodeCG_QUEST_TASK_DO_REQ);
		DecodeDelegate tempB1209 = new DecodeDelegate(DecodeCG_QUEST_TASK_DO_REQ);
		EncodeMethod.Add(1209, tempA1209);
		DecodeMethod.Add(1209, tempB1209);

		//[req_cs1210]CS_DAILY_TASK_DO_REQ = 1210;
		EncodeDelegate tempA1210 = new EncodeDelegate(EncodeCG_DAILY_TASK_DO_REQ);
		// Binds 1210 to the CG_DAILY_TASK_DO_REQ pair. The block after it jumps to 1213, so 1211
		// and 1212 have neither encoder nor decoder.
		DecodeDelegate tempB1210 = new DecodeDelegate(DecodeCG_DAILY_TASK_DO_REQ);
		EncodeMethod.Add(1210, tempA1210);
		DecodeMethod.Add(1210, tempB1210);

		//[rsp_sc1213]SC_QUEST_TASK_DO_ACK = 1213;
		EncodeDelegate tempA1213 = new EncodeDelegate(EncodeGC_QUEST_TASK_DO_ACK);
		DecodeDelegate tempB1213 = new DecodeDelegate(DecodeGC_QUEST_TASK_DO_ACK);
		EncodeMethod.Add(1213, tempA1213);
		DecodeMethod.Add(1213, tempB1213);

		//[rsp_sc1214]SC_DAILY_TASK_DO_ACK = 1214;
		EncodeDelegate tempA1214 = new EncodeDelegate(EncodeGC_DAILY_TASK_DO_ACK);
		// Binds 1214 to the GC_DAILY_TASK_DO_ACK pair. The next key is 1217, so 1215 and 1216 are
		// not present in either table.
		DecodeDelegate tempB1214 = new DecodeDelegate(DecodeGC_DAILY_TASK_DO_ACK);
		EncodeMethod.Add(1214, tempA1214);
		DecodeMethod.Add(1214, tempB1214);

		//[req_cs1217]CS_DAILY_TASK_LIST_REQ = 1217;
		EncodeDelegate tempA1217 = new EncodeDelegate(EncodeCG_DAILY_TASK_LIST_REQ);
		DecodeDelegate tempB1217 = new DecodeDelegate(DecodeCG_DAILY_TASK_LIST_REQ);
		EncodeMethod.Add(1217, tempA1217);
		DecodeMethod.Add(1217, tempB1217);

		//[rsp_sc1218]CG_DAILY_TASK_LIST_ACK = 1218;
		EncodeDelegate tempA1218 = new EncodeDelegate(EncodeGC_DAILY_TASK_LIST_ACK);
		// Binds 1218 to the GC_DAILY_TASK_LIST_ACK pair. The tag above spells the name with a CG
		// prefix, but the stored delegates are the GC pair named here.
		DecodeDelegate tempB1218 = new DecodeDelegate(DecodeGC_DAILY_TASK_LIST_ACK);
		EncodeMethod.Add(1218, tempA1218);
		DecodeMethod.Add(1218, tempB1218);

		//[req_cs1220]CS_CHANGE_NAME_IMAGE_REQ = 1220;
		EncodeDelegate tempA1220 = new EncodeDelegate(EncodeCG_CHANGE_NAME_IMAGE_REQ);
		// 1219 is skipped, so the next key after 1218 is 1220.
		DecodeDelegate tempB1220 = new DecodeDelegate(DecodeCG_CHANGE_NAME_IMAGE_REQ);
		EncodeMethod.Add(1220, tempA1220);
		DecodeMethod.Add(1220, tempB1220);

		//[rsp_sc1221]SC_CHANGE_NAME_IMAGE_ACK = 1221;
		EncodeDelegate tempA1221 = new EncodeDelegate(EncodeGC_CHANGE_NAME_IMAGE_ACK);
		// Binds 1221 to the GC_CHANGE_NAME_IMAGE_ACK pair. This is the last key in the 1200s, and
		// the run after it starts at 1300.
		DecodeDelegate tempB1221 = new DecodeDelegate(DecodeGC_CHANGE_NAME_IMAGE_ACK);
		EncodeMethod.Add(1221, tempA1221);
		DecodeMethod.Add(1221, tempB1221);

		//[req_cs1300]CS_FIGHT_PLAYER_LIST_REQ = 1300;
		EncodeDelegate tempA1300 = new EncodeDelegate(EncodeCG_FIGHT_PLAYER_LIST_REQ);
		DecodeDelegate tempB1300 = new DecodeDelegate(DecodeCG_FIGHT_PLAYER_LIST_REQ);
		EncodeMethod.Add(1300, tempA1300);
		DecodeMethod.Add(1300, tempB1300);

		//[rsp_sc1301]SC_FIGHT_PLAYER_LIST_ACK = 1301;
		EncodeDelegate tempA1301 = new EncodeDelegate(EncodeGC_FIGHT_PLAYER_LIST_ACK);
		DecodeDelegate tempB1301 = new DecodeDelegate(DecodeGC_FIGHT_PLAYER_LIST_ACK);
		EncodeMethod.Add(1301, tempA1301);
		DecodeMethod.Add(1301, tempB1301);

		//[req_cs1302]CS_FIGHT_REQ = 1302;
		EncodeDelegate tempA1302 = new EncodeDelegate(EncodeCG_FIGHT_REQ);
		DecodeDelegate tempB1302 = new DecodeDelegate(DecodeCG_FIGHT_REQ);
		EncodeMethod.Add(1302, tempA1302);
		DecodeMethod.Add(1302, tempB1302);

		//[rsp_sc1303]SC_FIGHT_ACK = 1303;
		EncodeDelegate tempA1303 = new EncodeDelegate(EncodeGC_FIGHT_ACK);
		DecodeDelegate tempB1303 = new DecodeDelegate(DecodeGC_FIGHT_ACK);
		EncodeMethod.Add(1303, tempA1303);
		DecodeMethod.Add(1303, tempB1303);

		//[req_cs1304]CS_QUREY_PLAYER_INFO_REQ = 1304;
		EncodeDelegate tempA1304 = new EncodeDelegate(EncodeCG_QUERY_PLAYER_INFO_REQ);
		// Binds 1304 to the methods spelled CG_QUERY_PLAYER_INFO_REQ. The key is 1304 however the
		// tag above spells the command name, and 1305 binds the matching GC pair in the same way.
		DecodeDelegate tempB1304 = new DecodeDelegate(DecodeCG_QUERY_PLAYER_INFO_REQ);
		EncodeMethod.Add(1304, tempA1304);
		DecodeMethod.Add(1304, tempB1304);

		//[rsp_sc1305]SC_QUREY_PLAYER_INFO_ACK = 1305;
		EncodeDelegate tempA1305 = new EncodeDelegate(EncodeGC_QUERY_PLAYER_INFO_ACK);
		DecodeDelegate tempB1305 = new DecodeDelegate(DecodeGC_QUERY_PLAYER_INFO_ACK);
		EncodeMethod.Add(1305, tempA1305);
		DecodeMethod.Add(1305, tempB1305);

		//[req_cs1306]CS_QUERY_PLAYER_BASE_INFO_REQ = 1306;
		EncodeDelegate tempA1306 = new EncodeDelegate(EncodeCG_QUERY_PLAYER_BASE_INFO_REQ);
		DecodeDelegate tempB1306 = new DecodeDelegate(DecodeCG_QUERY_PLAYER_BASE_INFO_REQ);
		EncodeMethod.Add(1306, tempA1306);
		DecodeMethod.Add(1306, tempB1306);

		//[rsp_sc1307]SC_QUERY_PLAYER_BASE_INFO_ACK = 1307;
		EncodeDelegate tempA1307 = new EncodeDelegate(EncodeGC_QUERY_PLAYER_BASE_INFO_ACK);
		// Binds 1307 to the GC_QUERY_PLAYER_BASE_INFO_ACK pair. 1308 through 1399 are not added
		// anywhere in this constructor.
		DecodeDelegate tempB1307 = new DecodeDelegate(DecodeGC_QUERY_PLAYER_BASE_INFO_ACK);
		EncodeMethod.Add(1307, tempA1307);
		DecodeMethod.Add(1307, tempB1307);

		//[req_cs1400]CS_ISSUE_WANTED_REQ = 1400;
		EncodeDelegate tempA1400 = new EncodeDelegate(EncodeCG_ISSUE_WANTED_REQ);
		DecodeDelegate tempB1400 = new DecodeDelegate(DecodeCG_ISSUE_WANTED_REQ);
		EncodeMethod.Add(1400, tempA1400);
		DecodeMethod.Add(1400, tempB1400);

		//[rsp_sc1401]SC_ISSUE_WANTED_ACK = 1401;
		EncodeDelegate tempA1401 = new EncodeDelegate(EncodeGC_ISSUE_WANTED_ACK);
		DecodeDelegate tempB1401 = new DecodeDelegate(DecodeGC_ISSUE_WANTED_ACK);
		EncodeMethod.Add(1401, tempA1401);
		DecodeMethod.Add(1401, tempB1401);

		//[req_cs1402]CS_WANTED_LIST_REQ = 1402;
		EncodeDelegate tempA1402 = new EncodeDelegate(EncodeCG_WANTED_LIST_REQ);
		DecodeDelegate tempB1402 = new DecodeDelegate(DecodeCG_WANTED_LIST_REQ);
		EncodeMethod.Add(1402, tempA1402);
		DecodeMethod.Add(1402, tempB1402);

		//[rsp_sc1403]SC_WANTED_LIST_ACK = 1403;
		EncodeDelegate tempA1403 = new EncodeDelegate(EncodeGC_WANTED_LIST_ACK);
		DecodeDelegate tempB1403 = new DecodeDelegate(DecodeGC_WANTED_LIST_ACK);
		EncodeMethod.Add(1403, tempA1403);
		DecodeMethod.Add(1403, tempB1403);

		//[rsp_sc1404]SC_KILL_WANTED_ACK = 1404;
		EncodeDelegate tempA1404 = new EncodeDelegate(EncodeGC_KILL_WANTED_ACK);
		// Binds 1404 to the GC_KILL_WANTED_ACK pair. The next block is 1410, so 1405 through 1409
		// return null from both tables.
		DecodeDelegate tempB1404 = new DecodeDelegate(DecodeGC_KILL_WANTED_ACK);
		EncodeMethod.Add(1404, tempA1404);
		DecodeMethod.Add(1404, tempB1404);

		//[req_cs1410]CS_ARENA_CHALLENGE_REQ = 1410;
		EncodeDelegate tempA1410 = new EncodeDelegate(EncodeCG_ARENA_CHALLENGE_REQ);
		DecodeDelegate tempB1410 = new DecodeDelegate(DecodeCG_ARENA_CHALLENGE_REQ);
		EncodeMethod.Add(1410, tempA1410);
		DecodeMethod.Add(1410, tempB1410);

		//[rsp_sc1411]SC_ARENA_CHALLENGE_ACK = 1411;
		EncodeDelegate tempA1411 = new EncodeDelegate(EncodeGC_ARENA_CHALLENGE_ACK);
		DecodeDelegate tempB1411 = new DecodeDelegate(DecodeGC_ARENA_CHALLENGE_ACK);
		EncodeMethod.Add(1411, tempA1411);
		DecodeMethod.Add(1411, tempB1411);

		//[req_cs1412]CS_ARENA_INFO_REQ = 1412;
		EncodeDelegate tempA1412 = new EncodeDelegate(EncodeCG_ARENA_INFO_REQ);
		DecodeDelegate tempB1412 = new DecodeDelegate(DecodeCG_ARENA_INFO_REQ);
		EncodeMethod.Add(1412, tempA1412);
		DecodeMethod.Add(1412, tempB1412);

		//[rsp_sc1413]SC_ARENA_INFO_ACK = 1413;
		EncodeDelegate tempA1413 = new EncodeDelegate(EncodeGC_ARENA_INFO_ACK);
		DecodeDelegate tempB1413 = new DecodeDelegate(DecodeGC_ARENA_INFO_ACK);
		EncodeMethod.Add(1413, tempA1413);
		DecodeMethod.Add(1413, tempB1413);

		//[rsp_sc1414]SC_ARENA_NTF = 1414;
		EncodeDelegate tempA1414 = new EncodeDelegate(EncodeGC_ARENA_NTF);
		// Binds 1414 to the GC_ARENA_NTF pair, placed between the arena info reply at 1413 and the
		// log request at 1415. Each is an independent key.
		DecodeDelegate tempB1414 = new DecodeDelegate(DecodeGC_ARENA_NTF);
		EncodeMethod.Add(1414, tempA1414);
		DecodeMethod.Add(1414, tempB1414);

		//[req_cs1415]CS_ARENA_LOG_REQ = 1415;
		EncodeDelegate tempA1415 = new EncodeDelegate(EncodeCG_ARENA_LOG_REQ);
		DecodeDelegate tempB1415 = new DecodeDelegate(DecodeCG_ARENA_LOG_REQ);
		EncodeMethod.Add(1415, tempA1415);
		DecodeMethod.Add(1415, tempB1415);

		//[rsp_sc1416]SC_ARENA_LOG_ACK = 1416;
		EncodeDelegate tempA1416 = new EncodeDelegate(EncodeGC_ARENA_LOG_ACK);
		// Binds 1416 to the GC_ARENA_LOG_ACK pair. The arena run ends here, and the next key is
		// 1500.
		DecodeDelegate tempB1416 = new DecodeDelegate(DecodeGC_ARENA_LOG_ACK);
		EncodeMethod.Add(1416, tempA1416);
		DecodeMethod.Add(1416, tempB1416);

		//[req_cs1500]CS_MERCENARY_LIST_REQ = 1500;
		EncodeDelegate tempA1500 = new EncodeDelegate(EncodeCG_MERCENARY_LIST_REQ);
		DecodeDelegate tempB1500 = new DecodeDelegate(DecodeCG_MERCENARY_LIST_REQ);
		EncodeMethod.Add(1500, tempA1500);
		DecodeMethod.Add(1500, tempB1500);

		//[rsp_sc1501]SC_MERCENARY_LIST_ACK = 1501;
		EncodeDelegate tempA1501 = new EncodeDelegate(EncodeGC_MERCENARY_LIST_ACK);
		DecodeDelegate tempB1501 = new DecodeDelegate(DecodeGC_MERCENARY_LIST_ACK);
		EncodeMethod.Add(1501, tempA1501);
		DecodeMethod.Add(1501, tempB1501);

		//[req_cs1502]CS_MERCENARY_HIRE_REQ = 1502;
		EncodeDelegate tempA1502 = new EncodeDelegate(EncodeCG_MERCENARY_HIRE_REQ);
		DecodeDelegate tempB1502 = new DecodeDelegate(DecodeCG_MERCENARY_HIRE_REQ);
		EncodeMethod.Add(1502, tempA1502);
		DecodeMethod.Add(1502, tempB1502);

		//[rsp_sc1503]SC_MERCENARY_HIRE_ACK = 1503;
		EncodeDelegate tempA1503 = new EncodeDelegate(EncodeGC_MERCENARY_HIRE_ACK);
		DecodeDelegate tempB1503 = new DecodeDelegate(DecodeGC_MERCENARY_HIRE_ACK);
		EncodeMethod.Add(1503, tempA1503);
		DecodeMethod.Add(1503, tempB1503);

		//[req_cs1504]CS_MERCENARY_FIRE_REQ = 1504;
		EncodeDelegate tempA1504 = new EncodeDelegate(EncodeCG_MERCENARY_FIRE_REQ);
		DecodeDelegate tempB1504 = new DecodeDelegate(DecodeCG_MERCENARY_FIRE_REQ);
		EncodeMethod.Add(1504, tempA1504);
		DecodeMethod.Add(1504, tempB1504);

		//[rsp_sc1505]SC_MERCENARY_FIRE_ACK = 1505;
		EncodeDelegate tempA1505 = new EncodeDelegate(EncodeGC_MERCENARY_FIRE_ACK);
		DecodeDelegate tempB1505 = new DecodeDelegate(DecodeGC_MERCENARY_FIRE_ACK);
		EncodeMethod.Add(1505, tempA1505);
		DecodeMethod.Add(1505, tempB1505);

		//[req_cs1506]CS_MERCENARYS_MY_LIST_REQ = 1506;
		EncodeDelegate tempA1506 = new EncodeDelegate(EncodeCG_MERCENARYS_MY_LIST_REQ);
		DecodeDelegate tempB1506 = new DecodeDelegate(DecodeCG_MERCENARYS_MY_LIST_REQ);
		EncodeMethod.Add(1506, tempA1506);
		DecodeMethod.Add(1506, tempB1506);

		//[rsp_sc1507]SC_MERCENARYS_MY_LIST_ACK = 1507;
		EncodeDelegate tempA1507 = new EncodeDelegate(EncodeGC_MERCENARYS_MY_LIST_ACK);
		// Binds 1507 to the GC_MERCENARYS_MY_LIST_ACK pair. 1508 and 1509 are skipped before the
		// guild run starts at 1510.
		DecodeDelegate tempB1507 = new DecodeDelegate(DecodeGC_MERCENARYS_MY_LIST_ACK);
		EncodeMethod.Add(1507, tempA1507);
		DecodeMethod.Add(1507, tempB1507);

		//[req_cs1510]CS_CREATE_GUILD_REQ = 1510;
		EncodeDelegate tempA1510 = new EncodeDelegate(EncodeCG_CREATE_GUILD_REQ);
		DecodeDelegate tempB1510 = new DecodeDelegate(DecodeCG_CREATE_GUILD_REQ);
		EncodeMethod.Add(1510, tempA1510);
		DecodeMethod.Add(1510, tempB1510);

		//[rsp_sc1511]SC_CREATE_GUILD_ACK = 1511;
		EncodeDelegate tempA1511 = new EncodeDelegate(EncodeGC_CREATE_GUILD_ACK);
		DecodeDelegate tempB1511 = new DecodeDelegate(DecodeGC_CREATE_GUILD_ACK);
		EncodeMethod.Add(1511, tempA1511);
		DecodeMethod.Add(1511, tempB1511);

		//[req_cs1512]CS_GUILD_JOIN_APPLY = 1512;
		EncodeDelegate tempA1512 = new EncodeDelegate(EncodeCG_GUILD_JOIN_APPLY);
		// Binds 1512 to the CG_GUILD_JOIN_APPLY pair. 1512 and 1513 are both CG entries with no GC
		// entry between them; the tables do not require requests and replies to alternate.
		DecodeDelegate tempB1512 = new DecodeDelegate(DecodeCG_GUILD_JOIN_APPLY);
		EncodeMethod.Add(1512, tempA1512);
		DecodeMethod.Add(1512, tempB1512);

		//[req_cs1513]CS_GUILD_JOIN_LIST_REQ = 1513;
		EncodeDelegate tempA1513 = new EncodeDelegate(EncodeCG_GUILD_JOIN_LIST_REQ);
		DecodeDelegate tempB1513 = new DecodeDelegate(DecodeCG_GUILD_JOIN_LIST_REQ);
		EncodeMethod.Add(1513, tempA1513);
		DecodeMethod.Add(1513, tempB1513);

		//[rsp_sc1514]SC_GUILD_JOIN_LIST_ACK = 1514;
		EncodeDelegate tempA1514 = new EncodeDelegate(EncodeGC_GUILD_JOIN_LIST_ACK);
		DecodeDelegate tempB1514 = new DecodeDelegate(DecodeGC_GUILD_JOIN_LIST_ACK);
		EncodeMethod.Add(1514, tempA1514);
		DecodeMethod.Add(1514, tempB1514);

		//[req_cs1515]CS_GUILD_JOIN_APPROVE = 1515;
		EncodeDelegate tempA1515 = new EncodeDelegate(EncodeCG_GUILD_JOIN_APPROVE);
		DecodeDelegate tempB1515 = new DecodeDelegate(DecodeCG_GUILD_JOIN_APPROVE);
		EncodeMethod.Add(1515, tempA1515);
		DecodeMethod.Add(1515, tempB1515);

		//[rsp_sc1516]SC_GUILD_JOIN_APPROVE_ACK = 1516;
		EncodeDelegate tempA1516 = new EncodeDelegate(EncodeGC_GUILD_JOIN_APPROVE_ACK);
		DecodeDelegate tempB1516 = new DecodeDelegate(DecodeGC_GUILD_JOIN_APPROVE_ACK);
		EncodeMethod.Add(1516, tempA1516);
		DecodeMethod.Add(1516, tempB1516);

		//[req_cs1517]CS_GUILD_JOIN_DENY = 1517;
		EncodeDelegate tempA1517 = new EncodeDelegate(EncodeCG_GUILD_JOIN_DENY);
		// Binds 1517 to the CG_GUILD_JOIN_DENY pair. No GC entry is added at 1517 or between it
		// and 1518.
		DecodeDelegate tempB1517 = new DecodeDelegate(DecodeCG_GUILD_JOIN_DENY);
		EncodeMethod.Add(1517, tempA1517);
		DecodeMethod.Add(1517, tempB1517);

		//[req_cs1518]CS_GUILD_KICK_MEM = 1518;
		EncodeDelegate tempA1518 = new EncodeDelegate(EncodeCG_GUILD_KICK_MEM);
		DecodeDelegate tempB1518 = new DecodeDelegate(DecodeCG_GUILD_KICK_MEM);
		EncodeMethod.Add(1518, tempA1518);
		DecodeMethod.Add(1518, tempB1518);

		//[rsp_sc1519]SC_GUILD_KICK_MEM_ACK = 1519;
		EncodeDelegate tempA1519 = new EncodeDelegate(EncodeGC_GUILD_KICK_MEM_ACK);
		DecodeDelegate tempB1519 = new DecodeDelegate(DecodeGC_GUILD_KICK_MEM_ACK);
		EncodeMethod.Add(1519, tempA1519);
		DecodeMethod.Add(1519, tempB1519);

		//[req_sc1520]SC_GUILD_MEMBER_REQ = 1520;
		EncodeDelegate tempA1520 = new EncodeDelegate(EncodeCG_GUILD_MEMBER_REQ);
		// Binds 1520 to the CG_GUILD_MEMBER_REQ encoder and decoder, even though the tag above
		// carries an sc prefix. A lookup for 1520 returns these CG delegates.
		DecodeDelegate tempB1520 = new DecodeDelegate(DecodeCG_GUILD_MEMBER_REQ);
		EncodeMethod.Add(1520, tempA1520);
		DecodeMethod.Add(1520, tempB1520);

		//[rsp_sc1521]SC_GUILD_MEMBER_ACK = 1521;
		EncodeDelegate tempA1521 = new EncodeDelegate(EncodeGC_GUILD_MEMBER_ACK);
		DecodeDelegate tempB1521 = new DecodeDelegate(DecodeGC_GUILD_MEMBER_ACK);
		EncodeMethod.Add(1521, tempA1521);
		DecodeMethod.Add(1521, tempB1521);

		//[req_cs1522]CS_GUILD_MOD_MEM_TITLE_REQ = 1522;
		EncodeDelegate tempA1522 = new EncodeDelegate(EncodeCG_GUILD_MOD_MEM_TITLE_REQ);
		DecodeDelegate tempB1522 = new DecodeDelegate(DecodeCG_GUILD_MOD_MEM_TITLE_REQ);
		EncodeMethod.Add(1522, tempA1522);
		DecodeMethod.Add(1522, tempB1522);

		//[rsp_sc1523]SC_GUILD_MOD_MEM_TITLE_ACK = 1523;
		EncodeDelegate tempA1523 = new EncodeDelegate(EncodeGC_GUILD_MOD_MEM_TITLE_ACK);
		DecodeDelegate tempB1523 = new DecodeDelegate(DecodeGC_GUILD_MOD_MEM_TITLE_ACK);
		EncodeMethod.Add(1523, tempA1523);
		DecodeMethod.Add(1523, tempB1523);

		//[req_cs1524]CS_GUILD_RENAME_REQ = 1524;
		EncodeDelegate tempA1524 = new EncodeDelegate(EncodeCG_GUILD_RENAME_REQ);
		DecodeDelegate tempB1524 = new DecodeDelegate(DecodeCG_GUILD_RENAME_REQ);
		EncodeMethod.Add(1524, tempA1524);
		DecodeMethod.Add(1524, tempB1524);

		//[rsp_sc1525]SC_GUILD_RENAME_ACK = 1525;
		EncodeDelegate tempA1525 = new EncodeDelegate(EncodeGC_GUILD_RENAME_ACK);
		DecodeDelegate tempB1525 = new DecodeDelegate(DecodeGC_GUILD_RENAME_ACK);
		EncodeMethod.Add(1525, tempA1525);
		DecodeMethod.Add(1525, tempB1525);

		//[req_cs1526]CS_GUILD_MOD_ICON_REQ = 1526;
		EncodeDelegate tempA1526 = new EncodeDelegate(EncodeCG_GUILD_MOD_ICON_REQ);
		DecodeDelegate tempB1526 = new DecodeDelegate(DecodeCG_GUILD_MOD_ICON_REQ);
		EncodeMethod.Add(1526, tempA1526);
		DecodeMethod.Add(1526, tempB1526);

		//[rsp_sc1527]SC_GUILD_MOD_ICON_ACK = 1527;
		EncodeDelegate tempA1527 = new EncodeDelegate(EncodeGC_GUILD_MOD_ICON_ACK);
		DecodeDelegate tempB1527 = new DecodeDelegate(DecodeGC_GUILD_MOD_ICON_ACK);
		EncodeMethod.Add(1527, tempA1527);
		DecodeMethod.Add(1527, tempB1527);

		//[req_cs1528]CS_GUILD_MOD_BULLETIN_REQ = 1528;
		EncodeDelegate tempA1528 = new EncodeDelegate(EncodeCG_GUILD_MOD_BULLETIN_REQ);
		DecodeDelegate tempB1528 = new DecodeDelegate(DecodeCG_GUILD_MOD_BULLETIN_REQ);
		EncodeMethod.Add(1528, tempA1528);
		DecodeMethod.Add(1528, tempB1528);

		//[rsp_sc1529]SC_GUILD_MOD_BULLETIN_ACK = 1529;
		EncodeDelegate tempA1529 = new EncodeDelegate(EncodeGC_GUILD_MOD_BULLETIN_ACK);
		DecodeDelegate tempB1529 = new DecodeDelegate(DecodeGC_GUILD_MOD_BULLETIN_ACK);
		EncodeMethod.Add(1529, tempA1529);
		DecodeMethod.Add(1529, tempB1529);

		//[req_cs1530]CS_GUILD_DISPLAYINFO_REQ = 1530;
		EncodeDelegate tempA1530 = new EncodeDelegate(EncodeCG_GUILD_DISPLAYINFO_REQ);
		DecodeDelegate tempB1530 = new DecodeDelegate(DecodeCG_GUILD_DISPLAYINFO_REQ);
		EncodeMethod.Add(1530, tempA1530);
		DecodeMethod.Add(1530, tempB1530);

		//[rsp_sc1531]SC_GUILD_DISPLAYINFO_ACK = 1531;
		EncodeDelegate tempA1531 = new EncodeDelegate(EncodeGC_GUILD_DISPLAYINFO_ACK);
		// Binds 1531 to the GC_GUILD_DISPLAYINFO_ACK pair. 1532 through 1549 are unregistered, and
		// the run resumes at 1550.
		DecodeDelegate tempB1531 = new DecodeDelegate(DecodeGC_GUILD_DISPLAYINFO_ACK);
		EncodeMethod.Add(1531, tempA1531);
		DecodeMethod.Add(1531, tempB1531);

		//[req_cs1550]CS_GUILD_LIST_REQ = 1550;
		EncodeDelegate tempA1550 = new EncodeDelegate(EncodeCG_GUILD_LIST_REQ);
		DecodeDelegate tempB1550 = new DecodeDelegate(DecodeCG_GUILD_LIST_REQ);
		EncodeMethod.Add(1550, tempA1550);
		DecodeMethod.Add(1550, tempB1550);

		//[rsp_sc1551]SC_GUILD_LIST_ACK = 1551;
		EncodeDelegate tempA1551 = new EncodeDelegate(EncodeGC_GUILD_LIST_ACK);
		DecodeDelegate tempB1551 = new DecodeDelegate(DecodeGC_GUILD_LIST_ACK);
		EncodeMethod.Add(1551, tempA1551);
		DecodeMethod.Add(1551, tempB1551);

		//[req_cs1552]CS_GUILD_TASK_LIST_REQ = 1552;
		EncodeDelegate tempA1552 = new EncodeDelegate(EncodeCG_GUILD_TASK_LIST_REQ);
		DecodeDelegate tempB1552 = new DecodeDelegate(DecodeCG_GUILD_TASK_LIST_REQ);
		EncodeMethod.Add(1552, tempA1552);
		DecodeMethod.Add(1552, tempB1552);

		//[rsp_sc1553]SC_GUILD_TASK_LIST_ACK = 1553;
		EncodeDelegate tempA1553 = new EncodeDelegate(EncodeGC_GUILD_TASK_LIST_ACK);
		DecodeDelegate tempB1553 = new DecodeDelegate(DecodeGC_GUILD_TASK_LIST_ACK);
		EncodeMethod.Add(1553, tempA1553);
		DecodeMethod.Add(1553, tempB1553);

		//[req_cs1554]CS_GUILD_BUY_TASK_REQ = 1554;
		EncodeDelegate tempA1554 = new EncodeDelegate(EncodeCG_GUILD_BUY_TASK_REQ);
		DecodeDelegate tempB1554 = new DecodeDelegate(DecodeCG_GUILD_BUY_TASK_REQ);
		EncodeMethod.Add(1554, tempA1554);
		DecodeMethod.Add(1554, tempB1554);

		//[rsp_sc1555]SC_GUILD_BUY_TASK_ACK = 1555;
		EncodeDelegate tempA1555 = new EncodeDelegate(EncodeGC_GUILD_BUY_TASK_ACK);
		DecodeDelegate tempB1555 = new DecodeDelegate(DecodeGC_GUILD_BUY_TASK_ACK);
		EncodeMethod.Add(1555, tempA1555);
		DecodeMethod.Add(1555, tempB1555);

		//[req_cs1556]CS_GUILD_QUEST_TASK_DO_REQ = 1556;
		EncodeDelegate tempA1556 = new EncodeDelegate(EncodeCG_GUILD_QUEST_TASK_DO_REQ);
		DecodeDelegate tempB1556 = new DecodeDelegate(DecodeCG_GUILD_QUEST_TASK_DO_REQ);
		EncodeMethod.Add(1556, tempA1556);
		DecodeMethod.Add(1556, tempB1556);

		//[rsp_sc1557]SC_GUILD_QUEST_TASK_DO_ACK = 1557;
		EncodeDelegate tempA1557 = new EncodeDelegate(EncodeGC_GUILD_QUEST_TASK_DO_ACK);
		DecodeDelegate tempB1557 = new DecodeDelegate(DecodeGC_GUILD_QUEST_TASK_DO_ACK);
		EncodeMethod.Add(1557, tempA1557);
		DecodeMethod.Add(1557, tempB1557);

		//[req_cs1558]CS_GUILD_LEAVE_REQ = 1558;
		EncodeDelegate tempA1558 = new EncodeDelegate(EncodeCG_GUILD_LEAVE_REQ);
		DecodeDelegate tempB1558 = new DecodeDelegate(DecodeCG_GUILD_LEAVE_REQ);
		EncodeMethod.Add(1558, tempA1558);
		DecodeMethod.Add(1558, tempB1558);

		//[rsp_sc1559]SC_GUILD_LEAVE_ACK = 1559;
		EncodeDelegate tempA1559 = new EncodeDelegate(EncodeGC_GUILD_LEAVE_ACK);
		DecodeDelegate tempB1559 = new DecodeDelegate(DecodeGC_GUILD_LEAVE_ACK);
		EncodeMethod.Add(1559, tempA1559);
		DecodeMethod.Add(1559, tempB1559);

		//[req_cs1560]CS_GUILD_DESPOSE_REQ = 1560;
		EncodeDelegate tempA1560 = new EncodeDelegate(EncodeCG_GUILD_DESPOSE_REQ);
		DecodeDelegate tempB1560 = new DecodeDelegate(DecodeCG_GUILD_DESPOSE_REQ);
		EncodeMethod.Add(1560, tempA1560);
		DecodeMethod.Add(1560, tempB1560);

		//[rsp_sc1561]SC_GUILD_DESPOSE_ACK = 1561;
		EncodeDelegate tempA1561 = new EncodeDelegate(EncodeGC_GUILD_DESPOSE_ACK);
		// Binds 1561 to the GC_GUILD_DESPOSE_ACK pair, spelled as the method names are. 1562
		// through 1569 are skipped.
		DecodeDelegate tempB1561 = new DecodeDelegate(DecodeGC_GUILD_DESPOSE_ACK);
		EncodeMethod.Add(1561, tempA1561);
		DecodeMethod.Add(1561, tempB1561);

		//[req_cs1570]CS_GUILD_LEVEL_UP_REQ = 1570;
		EncodeDelegate tempA1570 = new EncodeDelegate(EncodeCG_GUILD_LEVEL_UP_REQ);
		DecodeDelegate tempB1570 = new DecodeDelegate(DecodeCG_GUILD_LEVEL_UP_REQ);
		EncodeMethod.Add(1570, tempA1570);
		DecodeMethod.Add(1570, tempB1570);

		//[rsp_sc1571]SC_GUILD_LEVEL_UP_ACK = 1571;
		EncodeDelegate tempA1571 = new EncodeDelegate(EncodeGC_GUILD_LEVEL_UP_ACK);
		DecodeDelegate tempB1571 = new DecodeDelegate(DecodeGC_GUILD_LEVEL_UP_ACK);
		EncodeMethod.Add(1571, tempA1571);
		DecodeMethod.Add(1571, tempB1571);

		//[req_cs1572]CS_GUILD_LOG_REQ = 1572;
		EncodeDelegate tempA1572 = new EncodeDelegate(EncodeCG_GUILD_LOG_REQ);
		DecodeDelegate tempB1572 = new DecodeDelegate(DecodeCG_GUILD_LOG_REQ);
		EncodeMethod.Add(1572, tempA1572);
		DecodeMethod.Add(1572, tempB1572);

		//[rsp_sc1573]SC_GUILD_LOG_ACK = 1573;
		EncodeDelegate tempA1573 = new EncodeDelegate(EncodeGC_GUILD_LOG_ACK);
		// Binds 1573 to the GC_GUILD_LOG_ACK pair. The following block jumps to 1580.
		DecodeDelegate tempB1573 = new DecodeDelegate(DecodeGC_GUILD_LOG_ACK);
		EncodeMethod.Add(1573, tempA1573);
		DecodeMethod.Add(1573, tempB1573);

		//[req_cs1580]CS_OPEN_TREASURE_CHEST_REQ = 1580;
		EncodeDelegate tempA1580 = new EncodeDelegate(EncodeCG_OPEN_TREASURE_CHEST_REQ);
		DecodeDelegate tempB1580 = new DecodeDelegate(DecodeCG_OPEN_TREASURE_CHEST_REQ);
		EncodeMethod.Add(1580, tempA1580);
		DecodeMethod.Add(1580, tempB1580);

		//[rsp_sc1581]SC_OPEN_TREASURE_CHEST_ACK = 1581;
		EncodeDelegate tempA1581 = new EncodeDelegate(EncodeGC_OPEN_TREASURE_CHEST_ACK);
		DecodeDelegate tempB1581 = new DecodeDelegate(DecodeGC_OPEN_TREASURE_CHEST_ACK);
		EncodeMethod.Add(1581, tempA1581);
		DecodeMethod.Add(1581, tempB1581);

		//[rsp_sc1582]SC_GUILD_KICK_NTF = 1582;
		EncodeDelegate tempA1582 = new EncodeDelegate(EncodeGC_GUILD_KICK_NTF);
		// Binds 1582 to the GC_GUILD_KICK_NTF pair. It sits in the 1580s run, away from the kick
		// request at 1518 and its reply at 1519; only the number decides where an entry lives.
		DecodeDelegate tempB1582 = new DecodeDelegate(DecodeGC_GUILD_KICK_NTF);
		EncodeMethod.Add(1582, tempA1582);
		DecodeMethod.Add(1582, tempB1582);

		//[req_cs1583]CS_GUILD_BOSS_BOOST_REQ = 1583;
		EncodeDelegate tempA1583 = new EncodeDelegate(EncodeCG_GUILD_BOSS_BOOST_REQ);
		DecodeDelegate tempB1583 = new DecodeDelegate(DecodeCG_GUILD_BOSS_BOOST_REQ);
		EncodeMethod.Add(1583, tempA1583);
		DecodeMethod.Add(1583, tempB1583);

		//[rsp_sc1584]SC_GUILD_BOSS_BOOST_ACK = 1584;
		EncodeDelegate tempA1584 = new EncodeDelegate(EncodeGC_GUILD_BOSS_BOOST_ACK);
		DecodeDelegate tempB1584 = new DecodeDelegate(DecodeGC_GUILD_BOSS_BOOST_ACK);
		EncodeMethod.Add(1584, tempA1584);
		DecodeMethod.Add(1584, tempB1584);

		//[req_cs1585]CS_GUILD_GET_BOSS_BOOST_RATE_REQ = 1585;
		EncodeDelegate tempA1585 = new EncodeDelegate(EncodeCG_GUILD_GET_BOSS_BOOST_RATE_REQ);
		DecodeDelegate tempB1585 = new DecodeDelegate(DecodeCG_GUILD_GET_BOSS_BOOST_RATE_REQ);
		EncodeMethod.Add(1585, tempA1585);
		DecodeMethod.Add(1585, tempB1585);

		//[rsp_sc1586]SC_GUILD_GET_BOSS_BOOST_RATE_ACK = 1586;
		EncodeDelegate tempA1586 = new EncodeDelegate(EncodeGC_GUILD_GET_BOSS_BOOST_RATE_ACK);
		DecodeDelegate tempB1586 = new DecodeDelegate(DecodeGC_GUILD_GET_BOSS_BOOST_RATE_ACK);
		EncodeMethod.Add(1586, tempA1586);
		DecodeMethod.Add(1586, tempB1586);

		//[req_cs1587]SC_GUILD_BOSS_BOOST_RATE_SYN = 1587;
		EncodeDelegate tempA1587 = new EncodeDelegate(EncodeGC_GUILD_BOSS_BOOST_RATE_SYN);
		// Binds 1587 to the GC_GUILD_BOSS_BOOST_RATE_SYN pair despite the req_cs tag. 1588 and
		// 1589 are not added.
		DecodeDelegate tempB1587 = new DecodeDelegate(DecodeGC_GUILD_BOSS_BOOST_RATE_SYN);
		EncodeMethod.Add(1587, tempA1587);
		DecodeMethod.Add(1587, tempB1587);

		//[req_cs1590]CS_SNATCH_PLACE_LIST_REQ = 1590;
		EncodeDelegate tempA1590 = new EncodeDelegate(EncodeCG_SNATCH_PLACE_LIST_REQ);
		DecodeDelegate tempB1590 = new DecodeDelegate(DecodeCG_SNATCH_PLACE_LIST_REQ);
		EncodeMethod.Add(1590, tempA1590);
		DecodeMethod.Add(1590, tempB1590);

		//[rsp_sc1591]SC_SNATCH_PLACE_LIST_ACK = 1591;
		EncodeDelegate tempA1591 = new EncodeDelegate(EncodeGC_SNATCH_PLACE_LIST_ACK);
		DecodeDelegate tempB1591 = new DecodeDelegate(DecodeGC_SNATCH_PLACE_LIST_ACK);
		EncodeMethod.Add(1591, tempA1591);
		DecodeMethod.Add(1591, tempB1591);

		//[rsp_sc1592]CS_SNATCH_PLACE_CLICK_REQ = 1592;
		EncodeDelegate tempA1592 = new EncodeDelegate(EncodeCG_SNATCH_PLACE_CLICK_REQ);
		// Binds 1592 to the CG_SNATCH_PLACE_CLICK_REQ pair. Its tag reads rsp_sc, but the
		// delegates stored under 1592 are the CG methods named here.
		DecodeDelegate tempB1592 = new DecodeDelegate(DecodeCG_SNATCH_PLACE_CLICK_REQ);
		EncodeMethod.Add(1592, tempA1592);
		DecodeMethod.Add(1592, tempB1592);

		//[rsp_sc1593]SC_SNATCH_PLACE_CLICK_ACK = 1593;
		EncodeDelegate tempA1593 = new EncodeDelegate(EncodeGC_SNATCH_PLACE_CLICK_ACK);
		DecodeDelegate tempB1593 = new DecodeDelegate(DecodeGC_SNATCH_PLACE_CLICK_ACK);
		EncodeMethod.Add(1593, tempA1593);
		DecodeMethod.Add(1593, tempB1593);

		//[req_cs1594]CS_SNATCH_PLACE_PK_REQ = 1594;
		EncodeDelegate tempA1594 = new EncodeDelegate(EncodeCG_SNATCH_PLACE_PK_REQ);
		DecodeDelegate tempB1594 = new DecodeDelegate(DecodeCG_SNATCH_PLACE_PK_REQ);
		EncodeMethod.Add(1594, tempA1594);
		DecodeMethod.Add(1594, tempB1594);

		//[rsp_sc1595]SC_SNATCH_PLACE_PK_ACK = 1595;
		EncodeDelegate tempA1595 = new EncodeDelegate(EncodeGC_SNATCH_PLACE_PK_ACK);
		DecodeDelegate tempB1595 = new DecodeDelegate(DecodeGC_SNATCH_PLACE_PK_ACK);
		EncodeMethod.Add(1595, tempA1595);
		DecodeMethod.Add(1595, tempB1595);

		//[req_cs1596]CS_SNATCH_PLACE_LEAVE_REQ = 1596;
		EncodeDelegate tempA1596 = new EncodeDelegate(EncodeCG_SNATCH_PLACE_LEAVE_REQ);
		DecodeDelegate tempB1596 = new DecodeDelegate(DecodeCG_SNATCH_PLACE_LEAVE_REQ);
		EncodeMethod.Add(1596, tempA1596);
		DecodeMethod.Add(1596, tempB1596);

		//[rsp_sc1597]SC_SNATCH_PLACE_LEAVE_ACK = 1597;
		EncodeDelegate tempA1597 = new EncodeDelegate(EncodeGC_SNATCH_PLACE_LEAVE_ACK);
		// Binds 1597 to the GC_SNATCH_PLACE_LEAVE_ACK pair. The next run starts at 1600.
		DecodeDelegate tempB1597 = new DecodeDelegate(DecodeGC_SNATCH_PLACE_LEAVE_ACK);
		EncodeMethod.Add(1597, tempA1597);
		DecodeMethod.Add(1597, tempB1597);

		//[req_cs1600]CS_QUERY_FB_STATE_REQ = 1600;
		EncodeDelegate tempA1600 = new EncodeDelegate(EncodeCG_QUERY_FB_STATE_REQ);
		DecodeDelegate tempB1600 = new DecodeDelegate(DecodeCG_QUERY_FB_STATE_REQ);
		EncodeMethod.Add(1600, tempA1600);
		DecodeMethod.Add(1600, tempB1600);

		//[rsp_sc1601]SC_QUERY_FB_STATE_ACK = 1601;
		EncodeDelegate tempA1601 = new EncodeDelegate(EncodeGC_QUERY_FB_STATE_ACK);
		DecodeDelegate tempB1601 = new DecodeDelegate(DecodeGC_QUERY_FB_STATE_ACK);
		EncodeMethod.Add(1601, tempA1601);
		DecodeMethod.Add(1601, tempB1601);

		//[req_cs1602]CS_DO_FB_REQ = 1602;
		EncodeDelegate tempA1602 = new EncodeDelegate(EncodeCG_DO_FB_REQ);
		DecodeDelegate tempB1602 = new DecodeDelegate(DecodeCG_DO_FB_REQ);
		EncodeMethod.Add(1602, tempA1602);
		DecodeMethod.Add(1602, tempB1602);

		//[rsp_sc1603]SC_DO_FB_ACK = 1603;
		EncodeDelegate tempA1603 = new EncodeDelegate(EncodeGC_DO_FB_ACK);
		// Binds 1603 to the GC_DO_FB_ACK pair. After it, 1604 through 1699 are unregistered.
		DecodeDelegate tempB1603 = new DecodeDelegate(DecodeGC_DO_FB_ACK);
		EncodeMethod.Add(1603, tempA1603);
		DecodeMethod.Add(1603, tempB1603);

		//[req_cs1700]CS_BADGE_REQ = 1700;
		EncodeDelegate tempA1700 = new EncodeDelegate(EncodeCG_BADGE_REQ);
		// 1700 is the only number added in the 1700 to 1749 range. A lookup for 1701 returns null
		// because no block adds it.
		DecodeDelegate tempB1700 = new DecodeDelegate(DecodeCG_BADGE_REQ);
		EncodeMethod.Add(1700, tempA1700);
		DecodeMethod.Add(1700, tempB1700);

		//[req_cs1750]CS_GUILD_FIGHT_BATTLE_STATE_REQ = 1750;
		EncodeDelegate tempA1750 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_STATE_REQ);
		DecodeDelegate tempB1750 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_STATE_REQ);
		EncodeMethod.Add(1750, tempA1750);
		DecodeMethod.Add(1750, tempB1750);

		//[rsp_sc1751]SC_GUILD_FIGHT_BATTLE_STATE_ACK = 1751;
		EncodeDelegate tempA1751 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_STATE_ACK);
		DecodeDelegate tempB1751 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_STATE_ACK);
		EncodeMethod.Add(1751, tempA1751);
		DecodeMethod.Add(1751, tempB1751);

		//[req_cs1752]CS_GUILD_FIGHT_BATTLE_REGISTER_REQ = 1752;
		EncodeDelegate tempA1752 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_REGISTER_REQ);
		DecodeDelegate tempB1752 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_REGISTER_REQ);
		EncodeMethod.Add(1752, tempA1752);
		DecodeMethod.Add(1752, tempB1752);

		//[rsp_sc1753]SC_GUILD_FIGHT_BATTLE_REGISTER_ACK = 1753;
		EncodeDelegate tempA1753 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_REGISTER_ACK);
		DecodeDelegate tempB1753 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_REGISTER_ACK);
		EncodeMethod.Add(1753, tempA1753);
		DecodeMethod.Add(1753, tempB1753);

		//[rsp_sc1754]SC_GUILD_FIGHT_BATTLE_NTF = 1754;
		EncodeDelegate tempA1754 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_ACTION);
		// Binds 1754 to the GC_GUILD_FIGHT_BATTLE_ACTION pair. The tag above names a different
		// command, but the table entry for 1754 is whatever these two delegates point to.
		DecodeDelegate tempB1754 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_ACTION);
		EncodeMethod.Add(1754, tempA1754);
		DecodeMethod.Add(1754, tempB1754);

		//[req_cs1755]CS_GUILD_FIGHT_BATTLE_LOG_REQ = 1755;
		EncodeDelegate tempA1755 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_LOG_REQ);
		DecodeDelegate tempB1755 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_LOG_REQ);
		EncodeMethod.Add(1755, tempA1755);
		DecodeMethod.Add(1755, tempB1755);

		//[rsp_sc1756]SC_GUILD_FIGHT_BATTLE_LOG_ACK = 1756;
		EncodeDelegate tempA1756 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_LOG_ACK);
		DecodeDelegate tempB1756 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_LOG_ACK);
		EncodeMethod.Add(1756, tempA1756);
		DecodeMethod.Add(1756, tempB1756);

		//[rsp_sc1757]CS_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ = 1757;
		EncodeDelegate tempA1757 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ);
		// Binds 1757 to the CG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ pair. 1758 binds the
		// corresponding GC pair even though the tags on the two blocks have their prefixes
		// swapped.
		DecodeDelegate tempB1757 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_REQ);
		EncodeMethod.Add(1757, tempA1757);
		DecodeMethod.Add(1757, tempB1757);

		//[req_sc1758]SC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK = 1758;
		EncodeDelegate tempA1758 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK);
		DecodeDelegate tempB1758 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_CREDIT_BILLBOARD_ACK);
		EncodeMethod.Add(1758, tempA1758);
		DecodeMethod.Add(1758, tempB1758);

		//[req_cs1759]CS_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ = 1759;
		EncodeDelegate tempA1759 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ);
		DecodeDelegate tempB1759 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_ADD_BUFF_REQ);
		EncodeMethod.Add(1759, tempA1759);
		DecodeMethod.Add(1759, tempB1759);

		//[rsp_sc1760]SC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK = 1760;
		EncodeDelegate tempA1760 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK);
		DecodeDelegate tempB1760 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_ADD_BUFF_ACK);
		EncodeMethod.Add(1760, tempA1760);
		DecodeMethod.Add(1760, tempB1760);

		//[rsp_sc1761]CS_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ = 1761;
		EncodeDelegate tempA1761 = new EncodeDelegate(EncodeCG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ);
		DecodeDelegate tempB1761 = new DecodeDelegate(DecodeCG_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_REQ);
		EncodeMethod.Add(1761, tempA1761);
		DecodeMethod.Add(1761, tempB1761);

		//[rsp_sc1762]SC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK = 1762;
		EncodeDelegate tempA1762 = new EncodeDelegate(EncodeGC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK);
		// Binds 1762 to the GC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK pair, which is the last key
		// of the 1750s run. The next key is 1800.
		DecodeDelegate tempB1762 = new DecodeDelegate(DecodeGC_GUILD_FIGHT_BATTLE_GET_WINNER_GUILD_ACK);
		EncodeMethod.Add(1762, tempA1762);
		DecodeMethod.Add(1762, tempB1762);

		//[req_cs1800]CS_ADD_DAILY_MAX_TASK_COUNT_REQ = 1800;
		EncodeDelegate tempA1800 = new EncodeDelegate(EncodeCG_ADD_DAILY_MAX_TASK_COUNT_REQ);
		DecodeDelegate tempB1800 = new DecodeDelegate(DecodeCG_ADD_DAILY_MAX_TASK_COUNT_REQ);
		EncodeMethod.Add(1800, tempA1800);
		DecodeMethod.Add(1800, tempB1800);

		//[rsp_sc1801]SC_ADD_DAILY_MAX_TASK_COUNT_ACK = 1801;
		EncodeDelegate tempA1801 = new EncodeDelegate(EncodeGC_ADD_DAILY_MAX_TASK_COUNT_ACK);
		DecodeDelegate tempB1801 = new DecodeDelegate(DecodeGC_ADD_DAILY_MAX_TASK_COUNT_ACK);
		EncodeMethod.Add(1801, tempA1801);
		DecodeMethod.Add(1801, tempB1801);

		//[rsp_sc1802]SC_DAILY_TASK_BUY_REQ = 1802;
		EncodeDelegate tempA1802 = new EncodeDelegate(EncodeCG_DAILY_TASK_BUY_REQ);
		// Binds 1802 to the CG_DAILY_TASK_BUY_REQ pair. The tag above uses an SC prefix, but the
		// table stores the CG delegates under 1802.
		DecodeDelegate tempB1802 = new DecodeDelegate(DecodeCG_DAILY_TASK_BUY_REQ);
		EncodeMethod.Add(1802, tempA1802);
		DecodeMethod.Add(1802, tempB1802);

		//[rsp_sc1803]SC_DAILY_TASK_BUY_ACK = 1803;
		EncodeDelegate tempA1803 = new EncodeDelegate(EncodeGC_DAILY_TASK_BUY_ACK);
		DecodeDelegate tempB1803 = new DecodeDelegate(DecodeGC_DAILY_TASK_BUY_ACK);
		EncodeMethod.Add(1803, tempA1803);
		DecodeMethod.Add(1803, tempB1803);

		//[req_cs1900]CS_BANK_OP_REQ = 1900;
		EncodeDelegate tempA1900 = new EncodeDelegate(EncodeCG_BANK_OP_REQ);
		DecodeDelegate tempB1900 = new DecodeDelegate(DecodeCG_BANK_OP_REQ);
		EncodeMethod.Add(1900, tempA1900);
		DecodeMethod.Add(1900, tempB1900);

		//[rsp_sc1901]SC_BANK_OP_ACK = 1901;
		EncodeDelegate tempA1901 = new EncodeDelegate(EncodeGC_BANK_OP_ACK);
		DecodeDelegate tempB1901 = new DecodeDelegate(DecodeGC_BANK_OP_ACK);
		EncodeMethod.Add(1901, tempA1901);
		DecodeMethod.Add(1901, tempB1901);

		//[rsp_sc1902]SC_INC_MAX_DEPOSIT_REQ = 1902;
		EncodeDelegate tempA1902 = new EncodeDelegate(EncodeCG_INC_MAX_DEPOSIT_REQ);
		// Binds 1902 to the CG_INC_MAX_DEPOSIT_REQ pair. 1903 then binds the GC pair, so the
		// methods rather than the tags tell which of the two is which.
		DecodeDelegate tempB1902 = new DecodeDelegate(DecodeCG_INC_MAX_DEPOSIT_REQ);
		EncodeMethod.Add(1902, tempA1902);
		DecodeMethod.Add(1902, tempB1902);

		//[rsp_sc1903]CS_INC_MAX_DEPOSIT_ACK = 1903;
		EncodeDelegate tempA1903 = new EncodeDelegate(EncodeGC_INC_MAX_DEPOSIT_ACK);
		// Binds 1903 to the GC_INC_MAX_DEPOSIT_ACK pair. 1904 through 1909 are skipped.
		DecodeDelegate tempB1903 = new DecodeDelegate(DecodeGC_INC_MAX_DEPOSIT_ACK);
		EncodeMethod.Add(1903, tempA1903);
		DecodeMethod.Add(1903, tempB1903);

		//[req_cs1910]CS_SEND_GIFT_REQ = 1910;
		EncodeDelegate tempA1910 = new EncodeDelegate(EncodeCG_SEND_GIFT_REQ);
		DecodeDelegate tempB1910 = new DecodeDelegate(DecodeCG_SEND_GIFT_REQ);
		EncodeMethod.Add(1910, tempA1910);
		DecodeMethod.Add(1910, tempB1910);

		//[rsp_sc1911]CS_SEND_GIFT_ACK = 1911;
		EncodeDelegate tempA1911 = new EncodeDelegate(EncodeGC_SEND_GIFT_ACK);
		DecodeDelegate tempB1911 = new DecodeDelegate(DecodeGC_SEND_GIFT_ACK);
		EncodeMethod.Add(1911, tempA1911);
		DecodeMethod.Add(1911, tempB1911);

		//[rsp_sc1912]SC_INCOMING_GIFT = 1912;
		EncodeDelegate tempA1912 = new EncodeDelegate(EncodeGC_INCOMING_GIFT);
		// Binds 1912 to the GC_INCOMING_GIFT pair. It has no CG counterpart in these tables.
		DecodeDelegate tempB1912 = new DecodeDelegate(DecodeGC_INCOMING_GIFT);
		EncodeMethod.Add(1912, tempA1912);
		DecodeMethod.Add(1912, tempB1912);

		//[req_cs1920]CS_PLAYER_SEARCH_REQ = 1920;
		EncodeDelegate tempA1920 = new EncodeDelegate(EncodeCG_PLAYER_SEARCH_REQ);
		DecodeDelegate tempB1920 = new DecodeDelegate(DecodeCG_PLAYER_SEARCH_REQ);
		EncodeMethod.Add(1920, tempA1920);
		DecodeMethod.Add(1920, tempB1920);

		//[rsp_sc1921]SC_PLAYER_SEARCH_ACK = 1921;
		EncodeDelegate tempA1921 = new EncodeDelegate(EncodeGC_PLAYER_SEARCH_ACK);
		DecodeDelegate tempB1921 = new DecodeDelegate(DecodeGC_PLAYER_SEARCH_ACK);
		EncodeMethod.Add(1921, tempA1921);
		DecodeMethod.Add(1921, tempB1921);

		//[rsp_sc1930]SC_DAILY_AWARD = 1930;
		EncodeDelegate tempA1930 = new EncodeDelegate(EncodeGC_DAILY_AWARD);
		// Binds 1930 to the GC_DAILY_AWARD pair. It is the only key between 1922 and 1939, so
		// lookups for 1922 through 1929 and 1931 through 1939 return null.
		DecodeDelegate tempB1930 = new DecodeDelegate(DecodeGC_DAILY_AWARD);
		EncodeMethod.Add(1930, tempA1930);
		DecodeMethod.Add(1930, tempB1930);

		//[req_cs1940]CS_LEVEL_RANK_REQ = 1940;
		EncodeDelegate tempA1940 = new EncodeDelegate(EncodeCG_LEVEL_RANK_REQ);
		// The rank requests and replies from 1940 to 1949 alternate CG and GC on even and odd
		// numbers. This is purely a numbering choice, since the tables would store them the same
		// way in any order.
		DecodeDelegate tempB1940 = new DecodeDelegate(DecodeCG_LEVEL_RANK_REQ);
		EncodeMethod.Add(1940, tempA1940);
		DecodeMethod.Add(1940, tempB1940);

		//[rsp_sc1941]SC_LEVEL_RANK_ACK = 1941;
		EncodeDelegate tempA1941 = new EncodeDelegate(EncodeGC_LEVEL_RANK_ACK);
		DecodeDelegate tempB1941 = new DecodeDelegate(DecodeGC_LEVEL_RANK_ACK);
		EncodeMethod.Add(1941, tempA1941);
		DecodeMethod.Add(1941, tempB1941);

		//[req_cs1942]CS_GOLD_RANK_REQ = 1942;
		EncodeDelegate tempA1942 = new EncodeDelegate(EncodeCG_GOLD_RANK_REQ);
		DecodeDelegate tempB1942 = new DecodeDelegate(DecodeCG_GOLD_RANK_REQ);
		EncodeMethod.Add(1942, tempA1942);
		DecodeMethod.Add(1942, tempB1942);

		//[rsp_sc1943]SC_GOLD_RANK_ACK = 1943;
		EncodeDelegate tempA1943 = new EncodeDelegate(EncodeGC_GOLD_RANK_ACK);
		DecodeDelegate tempB1943 = new DecodeDelegate(DecodeGC_GOLD_RANK_ACK);
		EncodeMethod.Add(1943, tempA1943);
		DecodeMethod.Add(1943, tempB1943);

		//[req_cs1944]CS_HERO_RANK_REQ = 1944;
		EncodeDelegate tempA1944 = new EncodeDelegate(EncodeCG_HERO_RANK_REQ);
		DecodeDelegate tempB1944 = new DecodeDelegate(DecodeCG_HERO_RANK_REQ);
		EncodeMethod.Add(1944, tempA1944);
		DecodeMethod.Add(1944, tempB1944);

		//[rsp_sc1945]SC_HERO_RANK_ACK = 1945;
		EncodeDelegate tempA1945 = new EncodeDelegate(EncodeGC_HERO_RANK_ACK);
		DecodeDelegate tempB1945 = new DecodeDelegate(DecodeGC_HERO_RANK_ACK);
		EncodeMethod.Add(1945, tempA1945);
		DecodeMethod.Add(1945, tempB1945);

		//[req_cs1946]CS_TOUGH_RANK_REQ = 1946;
		EncodeDelegate tempA1946 = new EncodeDelegate(EncodeCG_TOUGH_RANK_REQ);
		DecodeDelegate tempB1946 = new DecodeDelegate(DecodeCG_TOUGH_RANK_REQ);
		EncodeMethod.Add(1946, tempA1946);
		DecodeMethod.Add(1946, tempB1946);

		//[rsp_sc1947]SC_TOUGH_RANK_ACK = 1947;
		EncodeDelegate tempA1947 = new EncodeDelegate(EncodeGC_TOUGH_RANK_ACK);
		DecodeDelegate tempB1947 = new DecodeDelegate(DecodeGC_TOUGH_RANK_ACK);
		EncodeMethod.Add(1947, tempA1947);
		DecodeMethod.Add(1947, tempB1947);

		//[req_cs1948]CS_CRIMINAL_RANK_REQ = 1948;
		EncodeDelegate tempA1948 = new EncodeDelegate(EncodeCG_CRIMINAL_RANK_REQ);
		DecodeDelegate tempB1948 = new DecodeDelegate(DecodeCG_CRIMINAL_RANK_REQ);
		EncodeMethod.Add(1948, tempA1948);
		DecodeMethod.Add(1948, tempB1948);

		//[rsp_sc1949]SC_CRIMINAL_RANK_ACK = 1949;
		EncodeDelegate tempA1949 = new EncodeDelegate(EncodeGC_CRIMINAL_RANK_ACK);
		DecodeDelegate tempB1949 = new DecodeDelegate(DecodeGC_CRIMINAL_RANK_ACK);
		EncodeMethod.Add(1949, tempA1949);
		DecodeMethod.Add(1949, tempB1949);

		//[req_cs1950]CS_ADD_MAX_MERCENARY_REQ = 1950;
		EncodeDelegate tempA1950 = new EncodeDelegate(EncodeCG_ADD_MAX_MERCENARY_REQ);
		DecodeDelegate tempB1950 = new DecodeDelegate(DecodeCG_ADD_MAX_MERCENARY_REQ);
		EncodeMethod.Add(1950, tempA1950);
		DecodeMethod.Add(1950, tempB1950);

		//[rsp_sc1951]SC_ADD_MAX_MERCENARY_ACK = 1951;
		EncodeDelegate tempA1951 = new EncodeDelegate(EncodeGC_ADD_MAX_MERCENARY_ACK);
		DecodeDelegate tempB1951 = new DecodeDelegate(DecodeGC_ADD_MAX_MERCENARY_ACK);
		EncodeMethod.Add(1951, tempA1951);
		DecodeMethod.Add(1951, tempB1951);

		//[req_cs1952]CS_APDP_RANK_REQ = 1952;
		EncodeDelegate tempA1952 = new EncodeDelegate(EncodeCG_APDP_RANK_REQ);
		DecodeDelegate tempB1952 = new DecodeDelegate(DecodeCG_APDP_RANK_REQ);
		EncodeMethod.Add(1952, tempA1952);
		DecodeMethod.Add(1952, tempB1952);

		//[rsp_sc1953]SC_APDP_RANK_ACK = 1953;
		EncodeDelegate tempA1953 = new EncodeDelegate(EncodeGC_APDP_RANK_ACK);
		DecodeDelegate tempB1953 = new DecodeDelegate(DecodeGC_APDP_RANK_ACK);
		EncodeMethod.Add(1953, tempA1953);
		DecodeMethod.Add(1953, tempB1953);

		//[req_cs1960]CS_QUICK_REFILL_REQ = 1960;
		EncodeDelegate tempA1960 = new EncodeDelegate(EncodeCG_QUICK_REFILL_REQ);
		// 1960 is added on its own. Nothing is added for 1961 through 1969, so there is no GC
		// entry next to it.
		DecodeDelegate tempB1960 = new DecodeDelegate(DecodeCG_QUICK_REFILL_REQ);
		EncodeMethod.Add(1960, tempA1960);
		DecodeMethod.Add(1960, tempB1960);

		//[req_cs1970]CS_EQUIP_SLOT_QUICK_UNLOCK = 1970;
		EncodeDelegate tempA1970 = new EncodeDelegate(EncodeCG_EQUIP_SLOT_QUICK_UNLOCK);
		DecodeDelegate tempB1970 = new DecodeDelegate(DecodeCG_EQUIP_SLOT_QUICK_UNLOCK);
		EncodeMethod.Add(1970, tempA1970);
		DecodeMethod.Add(1970, tempB1970);

		//[rsp_sc1971]SC_EQUIP_SLOT_UNLOCK = 1971;
		EncodeDelegate tempA1971 = new EncodeDelegate(EncodeGC_EQUIP_SLOT_UNLOCK);
		// Binds 1971 to the GC_EQUIP_SLOT_UNLOCK pair, following the CG pair at 1970.
		DecodeDelegate tempB1971 = new DecodeDelegate(DecodeGC_EQUIP_SLOT_UNLOCK);
		EncodeMethod.Add(1971, tempA1971);
		DecodeMethod.Add(1971, tempB1971);

		//[req_cs1972]CS_EQUIP_SLOT_BUILD_EQUIP_REQ = 1972;
		EncodeDelegate tempA1972 = new EncodeDelegate(EncodeCG_EQUIP_SLOT_BUILD_EQUIP_REQ);
		DecodeDelegate tempB1972 = new DecodeDelegate(DecodeCG_EQUIP_SLOT_BUILD_EQUIP_REQ);
		EncodeMethod.Add(1972, tempA1972);
		DecodeMethod.Add(1972, tempB1972);

		//[req_sc1973]SC_EQUIP_SLOT_BUILD_EQUIP_ACK = 1973;
		EncodeDelegate tempA1973 = new EncodeDelegate(EncodeGC_EQUIP_SLOT_BUILD_EQUIP_ACK);
		DecodeDelegate tempB1973 = new DecodeDelegate(DecodeGC_EQUIP_SLOT_BUILD_EQUIP_ACK);
		EncodeMethod.Add(1973, tempA1973);
		DecodeMethod.Add(1973, tempB1973);

		//[req_cs1974]CS_EQUIP_SLOT_BUILD_ACCELERATE_REQ = 1974;
		EncodeDelegate tempA1974 = new EncodeDelegate(EncodeCG_EQUIP_SLOT_BUILD_ACCELERATE_REQ);
		DecodeDelegate tempB1974 = new DecodeDelegate(DecodeCG_EQUIP_SLOT_BUILD_ACCELERATE_REQ);
		EncodeMethod.Add(1974, tempA1974);
		DecodeMethod.Add(1974, tempB1974);

		//[req_sc1975]SC_EQUIP_SLOT_BUILD_ACCELERATE_ACK = 1975;
		EncodeDelegate tempA1975 = new EncodeDelegate(EncodeGC_EQUIP_SLOT_BUILD_ACCELERATE_ACK);
		DecodeDelegate tempB1975 = new DecodeDelegate(DecodeGC_EQUIP_SLOT_BUILD_ACCELERATE_ACK);
		EncodeMethod.Add(1975, tempA1975);
		DecodeMethod.Add(1975, tempB1975);

		//[req_sc1976]CS_EQUIP_SLOT_GATHER_REQ = 1976;
		EncodeDelegate tempA1976 = new EncodeDelegate(EncodeCG_EQUIP_SLOT_GATHER_REQ);
		DecodeDelegate tempB1976 = new DecodeDelegate(DecodeCG_EQUIP_SLOT_GATHER_REQ);
		EncodeMethod.Add(1976, tempA1976);
		DecodeMethod.Add(1976, tempB1976);

		//[rsp_sc1977]SC_EQUIP_SLOT_GATHER_ACK = 1977;
		EncodeDelegate tempA1977 = new EncodeDelegate(EncodeGC_EQUIP_SLOT_GATHER_ACK);
		DecodeDelegate tempB1977 = new DecodeDelegate(DecodeGC_EQUIP_SLOT_GATHER_ACK);
		EncodeMethod.Add(1977, tempA1977);
		DecodeMethod.Add(1977, tempB1977);

		//[req_cs1980]SC_CHECK_PURCHASE_ORDER_REQ = 1980;
		EncodeDelegate tempA1980 = new EncodeDelegate(EncodeCG_CHECK_PURCHASE_ORDER_REQ);
		// Binds 1980 to the CG_CHECK_PURCHASE_ORDER_REQ pair. 1978 and 1979 are skipped before it.
		DecodeDelegate tempB1980 = new DecodeDelegate(DecodeCG_CHECK_PURCHASE_ORDER_REQ);
		EncodeMethod.Add(1980, tempA1980);
		DecodeMethod.Add(1980, tempB1980);

		//[rsp_sc1981]SC_CHECK_PURCHASE_ORDER_ACK = 1981;
		EncodeDelegate tempA1981 = new EncodeDelegate(EncodeGC_CHECK_PURCHASE_ORDER_ACK);
		DecodeDelegate tempB1981 = new DecodeDelegate(DecodeGC_CHECK_PURCHASE_ORDER_ACK);
		EncodeMethod.Add(1981, tempA1981);
		DecodeMethod.Add(1981, tempB1981);

		//[rsp_sc1990]SC_PLAYER_ARENA_IDENTITY_NOTIFY = 1990;
		EncodeDelegate tempA1990 = new EncodeDelegate(EncodeGC_PLAYER_ARENA_IDENTITY_NOTIFY);
		// 1990 and 1991 both bind GC pairs with no CG entry between them, because each block only
		// adds its own number.
		DecodeDelegate tempB1990 = new DecodeDelegate(DecodeGC_PLAYER_ARENA_IDENTITY_NOTIFY);
		EncodeMethod.Add(1990, tempA1990);
		DecodeMethod.Add(1990, tempB1990);

		//[rsp_sc1991]SC_PLAYER_WANTED_IDENTITY_NOTIFY = 1991;
		EncodeDelegate tempA1991 = new EncodeDelegate(EncodeGC_PLAYER_WANTED_IDENTITY_NOTIFY);
		DecodeDelegate tempB1991 = new DecodeDelegate(DecodeGC_PLAYER_WANTED_IDENTITY_NOTIFY);
		EncodeMethod.Add(1991, tempA1991);
		DecodeMethod.Add(1991, tempB1991);

		//[rsp_sc1992]CS_GET_PLAYER_IDENTITY_LIST_REQ = 1992;
		EncodeDelegate tempA1992 = new EncodeDelegate(EncodeCG_GET_PLAYER_IDENTITY_LIST_REQ);
		DecodeDelegate tempB1992 = new DecodeDelegate(DecodeCG_GET_PLAYER_IDENTITY_LIST_REQ);
		EncodeMethod.Add(1992, tempA1992);
		DecodeMethod.Add(1992, tempB1992);

		//[rsp_sc1993]SC_WANTED_IDENTITY_PLAYER_LIST_ACK = 1993;
		EncodeDelegate tempA1993 = new EncodeDelegate(EncodeGC_WANTED_IDENTITY_PLAYER_LIST_ACK);
		DecodeDelegate tempB1993 = new DecodeDelegate(DecodeGC_WANTED_IDENTITY_PLAYER_LIST_ACK);
		EncodeMethod.Add(1993, tempA1993);
		DecodeMethod.Add(1993, tempB1993);

		//[rsp_sc1994]SC_ARENA_IDENTITY_PLAYER_LIST_ACK = 1994;
		EncodeDelegate tempA1994 = new EncodeDelegate(EncodeGC_ARENA_IDENTITY_PLAYER_LIST_ACK);
		DecodeDelegate tempB1994 = new DecodeDelegate(DecodeGC_ARENA_IDENTITY_PLAYER_LIST_ACK);
		EncodeMethod.Add(1994, tempA1994);
		DecodeMethod.Add(1994, tempB1994);

		//[req_cs1995]SC_GM_QUERY_ROLEINFO_ACK = 1995;
		EncodeDelegate tempA1995 = new EncodeDelegate(EncodeGC_GM_QUERY_ROLEINFO_ACK);
		// Binds 1995 to the GC_GM_QUERY_ROLEINFO_ACK pair. The next block, 1996, binds a CG pair
		// for an unrelated command; neighbouring numbers need not belong together.
		DecodeDelegate tempB1995 = new DecodeDelegate(DecodeGC_GM_QUERY_ROLEINFO_ACK);
		EncodeMethod.Add(1995, tempA1995);
		DecodeMethod.Add(1995, tempB1995);

		//[rsp_sc1996]CS_COMPOSE_EQUIP_REQ = 1996;
		EncodeDelegate tempA1996 = new EncodeDelegate(EncodeCG_COMPOSE_EQUIP_REQ);
		DecodeDelegate tempB1996 = new DecodeDelegate(DecodeCG_COMPOSE_EQUIP_REQ);
		EncodeMethod.Add(1996, tempA1996);
		DecodeMethod.Add(1996, tempB1996);

		//[rsp_sc1997]SC_COMPOSE_EQUIP_ACK = 1997;
		EncodeDelegate tempA1997 = new EncodeDelegate(EncodeGC_COMPOSE_EQUIP_ACK);
		DecodeDelegate tempB1997 = new DecodeDelegate(DecodeGC_COMPOSE_EQUIP_ACK);
		EncodeMethod.Add(1997, tempA1997);
		DecodeMethod.Add(1997, tempB1997);

		//[rsp_sc1998]CS_SELF_GUILDID_REQ = 1998;
		EncodeDelegate tempA1998 = new EncodeDelegate(EncodeCG_SELF_GUILDID_REQ);
		// Binds 1998 to the CG_SELF_GUILDID_REQ pair, and 1999 binds its GC counterpart. Together
		// they close the 1900s.
		DecodeDelegate tempB1998 = new DecodeDelegate(DecodeCG_SELF_GUILDID_REQ);
		EncodeMethod.Add(1998, tempA1998);
		DecodeMethod.Add(1998, tempB1998);

		//[req_sc1999]SC_SELF_GUILDID_ACK = 1999;
		EncodeDelegate tempA1999 = new EncodeDelegate(EncodeGC_SELF_GUILDID_ACK);
		DecodeDelegate tempB1999 = new DecodeDelegate(DecodeGC_SELF_GUILDID_ACK);
		EncodeMethod.Add(1999, tempA1999);
		DecodeMethod.Add(1999, tempB1999);

		//[req_cs2000]CS_GLORY_BUY_REQ = 2000;
		EncodeDelegate tempA2000 = new EncodeDelegate(EncodeCG_GLORY_BUY_REQ);
		// The run continues directly into 2000 with no gap after 1999.
		DecodeDelegate tempB2000 = new DecodeDelegate(DecodeCG_GLORY_BUY_REQ);
		EncodeMethod.Add(2000, tempA2000);
		DecodeMethod.Add(2000, tempB2000);

		//[req_sc2001]SC_GLORY_BUY_ACK = 2001;
		EncodeDelegate tempA2001 = new EncodeDelegate(EncodeGC_GLORY_BUY_ACK);
		DecodeDelegate tempB2001 = new DecodeDelegate(DecodeGC_GLORY_BUY_ACK);
		EncodeMethod.Add(2001, tempA2001);
		DecodeMethod.Add(2001, tempB2001);

		//[req_cs2002]CS_GET_DAILY_TARGET_AWARD_REQ = 2002;
		EncodeDelegate tempA2002 = new EncodeDelegate(EncodeCG_GET_DAILY_TARGET_AWARD_REQ);
		DecodeDelegate tempB2002 = new DecodeDelegate(DecodeCG_GET_DAILY_TARGET_AWARD_REQ);
		EncodeMethod.Add(2002, tempA2002);
		DecodeMethod.Add(2002, tempB2002);

		//[req_sc2003]SC_GET_DAILY_TARGET_AWARD_ACK = 2003;
		EncodeDelegate tempA2003 = new EncodeDelegate(EncodeGC_GET_DAILY_TARGET_AWARD_ACK);
		DecodeDelegate tempB2003 = new DecodeDelegate(DecodeGC_GET_DAILY_TARGET_AWARD_ACK);
		EncodeMethod.Add(2003, tempA2003);
		DecodeMethod.Add(2003, tempB2003);

		//[req_sc2004]CS_GET_DAILY_TARGET_LIST_REQ = 2004;
		EncodeDelegate tempA2004 = new EncodeDelegate(EncodeCG_GET_DAILY_TARGET_LIST_REQ);
		DecodeDelegate tempB2004 = new DecodeDelegate(DecodeCG_GET_DAILY_TARGET_LIST_REQ);
		EncodeMethod.Add(2004, tempA2004);
		DecodeMethod.Add(2004, tempB2004);

		//[req_sc2005]SC_GET_DAILY_TARGET_LIST_ACK = 2005;
		EncodeDelegate tempA2005 = new EncodeDelegate(EncodeGC_GET_DAILY_TARGET_LIST_ACK);
		DecodeDelegate tempB2005 = new DecodeDelegate(DecodeGC_GET_DAILY_TARGET_LIST_ACK);
		EncodeMethod.Add(2005, tempA2005);
		DecodeMethod.Add(2005, tempB2005);

		//[req_sc2006]SC_DAILY_TARGET_ACHIEVED_NTF = 2006;
		EncodeDelegate tempA2006 = new EncodeDelegate(EncodeGC_DAILY_TARGET_ACHIEVED_NTF);
		// Binds 2006 to the GC_DAILY_TARGET_ACHIEVED_NTF pair. 2007 through 2009 are unregistered.
		DecodeDelegate tempB2006 = new DecodeDelegate(DecodeGC_DAILY_TARGET_ACHIEVED_NTF);
		EncodeMethod.Add(2006, tempA2006);
		DecodeMethod.Add(2006, tempB2006);

		//[req_cs2010]CS_FREE_EP_REFILL_REQ = 2010;
		EncodeDelegate tempA2010 = new EncodeDelegate(EncodeCG_FREE_EP_REFILL_REQ);
		DecodeDelegate tempB2010 = new DecodeDelegate(DecodeCG_FREE_EP_REFILL_REQ);
		EncodeMethod.Add(2010, tempA2010);
		DecodeMethod.Add(2010, tempB2010);

		//[req_sc2011]SC_FREE_EP_REFILL_ACK = 2011;
		EncodeDelegate tempA2011 = new EncodeDelegate(EncodeGC_FREE_EP_REFILL_ACK);
		DecodeDelegate tempB2011 = new DecodeDelegate(DecodeGC_FREE_EP_REFILL_ACK);
		EncodeMethod.Add(2011, tempA2011);
		DecodeMethod.Add(2011, tempB2011);

		//[req_sc2012]CS_GET_ONLINE_EXP_REQ = 2012;
		EncodeDelegate tempA2012 = new EncodeDelegate(EncodeCG_GET_ONLINE_EXP_REQ);
		DecodeDelegate tempB2012 = new DecodeDelegate(DecodeCG_GET_ONLINE_EXP_REQ);
		EncodeMethod.Add(2012, tempA2012);
		DecodeMethod.Add(2012, tempB2012);

		//[req_sc2013]SC_GET_ONLINE_EXP_ACK = 2013;
		EncodeDelegate tempA2013 = new EncodeDelegate(EncodeGC_GET_ONLINE_EXP_ACK);
		DecodeDelegate tempB2013 = new DecodeDelegate(DecodeGC_GET_ONLINE_EXP_ACK);
		EncodeMethod.Add(2013, tempA2013);
		DecodeMethod.Add(2013, tempB2013);

		//[req_cs2014]CS_SET_RECOMMANDER_REQ = 2014;
		EncodeDelegate tempA2014 = new EncodeDelegate(EncodeCG_SET_RECOMMANDER_REQ);
		DecodeDelegate tempB2014 = new DecodeDelegate(DecodeCG_SET_RECOMMANDER_REQ);
		EncodeMethod.Add(2014, tempA2014);
		DecodeMethod.Add(2014, tempB2014);

		//[req_sc2015]SC_SET_RECOMMANDER_ACK = 2015;
		EncodeDelegate tempA2015 = new EncodeDelegate(EncodeGC_SET_RECOMMANDER_ACK);
		DecodeDelegate tempB2015 = new DecodeDelegate(DecodeGC_SET_RECOMMANDER_ACK);
		EncodeMethod.Add(2015, tempA2015);
		DecodeMethod.Add(2015, tempB2015);

		//[req_cs2016]CS_REFRESH_DAILY_COUNT_REQ = 2016;
		EncodeDelegate tempA2016 = new EncodeDelegate(EncodeCG_REFRESH_DAILY_COUNT_REQ);
		// Binds 2016 to the CG_REFRESH_DAILY_COUNT_REQ pair. No reply is added at 2017, and 2017
		// through 2019 return null from both tables.
		DecodeDelegate tempB2016 = new DecodeDelegate(DecodeCG_REFRESH_DAILY_COUNT_REQ);
		EncodeMethod.Add(2016, tempA2016);
		DecodeMethod.Add(2016, tempB2016);

		//[req_sc2020]SC_GM_ROLE_INFO_ACK = 2020;
		EncodeDelegate tempA2020 = new EncodeDelegate(EncodeGC_GM_ROLE_INFO_ACK);
		// Binds 2020 to the GC_GM_ROLE_INFO_ACK pair. 2020 and 2021 are two GC entries in a row.
		DecodeDelegate tempB2020 = new DecodeDelegate(DecodeGC_GM_ROLE_INFO_ACK);
		EncodeMethod.Add(2020, tempA2020);
		DecodeMethod.Add(2020, tempB2020);

		//[req_sc2021]SC_GM_ROLE_PROP_ACK = 2021;
		EncodeDelegate tempA2021 = new EncodeDelegate(EncodeGC_GM_ROLE_PROP_ACK);
		DecodeDelegate tempB2021 = new DecodeDelegate(DecodeGC_GM_ROLE_PROP_ACK);
		EncodeMethod.Add(2021, tempA2021);
		DecodeMethod.Add(2021, tempB2021);

		//[req_cs2022]CS_GUILD_MANAGER_NTF_REQ = 2022;
		EncodeDelegate tempA2022 = new EncodeDelegate(EncodeCG_GUILD_MANAGER_NTF_REQ);
		DecodeDelegate tempB2022 = new DecodeDelegate(DecodeCG_GUILD_MANAGER_NTF_REQ);
		EncodeMethod.Add(2022, tempA2022);
		DecodeMethod.Add(2022, tempB2022);

		//[rsp_sc2023]SC_GUILD_MANAGER_NTF_ACK = 2023;
		EncodeDelegate tempA2023 = new EncodeDelegate(EncodeGC_GUILD_MANAGER_NTF_ACK);
		DecodeDelegate tempB2023 = new DecodeDelegate(DecodeGC_GUILD_MANAGER_NTF_ACK);
		EncodeMethod.Add(2023, tempA2023);
		DecodeMethod.Add(2023, tempB2023);

		//[req_sc2023]SC_BUY_GOLD_REQ = 2024;
		EncodeDelegate tempA2024 = new EncodeDelegate(EncodeCG_BUY_GOLD_REQ);
		// Binds 2024 to the CG_BUY_GOLD_REQ pair. The tag above reads req_sc2023, but the key
		// actually added is 2024, and 2023 belongs to the block before it.
		DecodeDelegate tempB2024 = new DecodeDelegate(DecodeCG_BUY_GOLD_REQ);
		EncodeMethod.Add(2024, tempA2024);
		DecodeMethod.Add(2024, tempB2024);

		//[req_sc2025]SC_BUY_GOLD_ACK = 2025;
		EncodeDelegate tempA2025 = new EncodeDelegate(EncodeGC_BUY_GOLD_ACK);
		DecodeDelegate tempB2025 = new DecodeDelegate(DecodeGC_BUY_GOLD_ACK);
		EncodeMethod.Add(2025, tempA2025);
		DecodeMethod.Add(2025, tempB2025);

		//[req_sc2030]CS_GUILD_FIGHT_BATTLE_GET_PLAYER_RANK_REQ = 2030;
		EncodeDelegate tempA2030 = new EncodeDelegate(EncodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ);
		// Binds 2030 to the methods named CG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ. The word
		// order in those method names differs from the tag above, and the code uses the method
		// names.
		DecodeDelegate tempB2030 = new DecodeDelegate(DecodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_REQ);
		EncodeMethod.Add(2030, tempA2030);
		DecodeMethod.Add(2030, tempB2030);

		//[rsp_sc2031]SC_GUILD_FIGHT_BATTLE_GET_PLAYER_RANK_ACK = 2031;
		EncodeDelegate tempA2031 = new EncodeDelegate(EncodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK);
		DecodeDelegate tempB2031 = new DecodeDelegate(DecodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_RANK_ACK);
		EncodeMethod.Add(2031, tempA2031);
		DecodeMethod.Add(2031, tempB2031);

		//[rsp_sc2032]CS_GUILD_FIGHT_BATTLE_GET_PLAYER_AWARD_REQ = 2032;
		EncodeDelegate tempA2032 = new EncodeDelegate(EncodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ);
		DecodeDelegate tempB2032 = new DecodeDelegate(DecodeCG_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_REQ);
		EncodeMethod.Add(2032, tempA2032);
		DecodeMethod.Add(2032, tempB2032);

		//[rsp_sc2033]CS_GUILD_FIGHT_BATTLE_GET_PLAYER_AWARD_ACK = 2033;
		EncodeDelegate tempA2033 = new EncodeDelegate(EncodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK);
		// Binds 2033 to the GC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK pair. 2034 through 2039 are
		// skipped.
		DecodeDelegate tempB2033 = new DecodeDelegate(DecodeGC_GET_GUILD_FIGHT_BATTLE_PLAYER_AWARD_ACK);
		EncodeMethod.Add(2033, tempA2033);
		DecodeMethod.Add(2033, tempB2033);

		//[req_cs2040]CS_GIFT_CODE_AWARD_REQ = 2040;
		EncodeDelegate tempA2040 = new EncodeDelegate(EncodeCG_GIFT_CODE_AWARD_REQ);
		DecodeDelegate tempB2040 = new DecodeDelegate(DecodeCG_GIFT_CODE_AWARD_REQ);
		EncodeMethod.Add(2040, tempA2040);
		DecodeMethod.Add(2040, tempB2040);

		//[req_sc2041]SC_GIFT_CODE_AWARD_ACK = 2041;
		EncodeDelegate tempA2041 = new EncodeDelegate(EncodeGC_GIFT_CODE_AWARD_ACK);
		DecodeDelegate tempB2041 = new DecodeDelegate(DecodeGC_GIFT_CODE_AWARD_ACK);
		EncodeMethod.Add(2041, tempA2041);
		DecodeMethod.Add(2041, tempB2041);

		//[req_cs2042]CS_GUILD_TRANSFER_REQ = 2042;
		EncodeDelegate tempA2042 = new EncodeDelegate(EncodeCG_GUILD_TRANSFER_REQ);
		DecodeDelegate tempB2042 = new DecodeDelegate(DecodeCG_GUILD_TRANSFER_REQ);
		EncodeMethod.Add(2042, tempA2042);
		DecodeMethod.Add(2042, tempB2042);

		//[req_sc2043]SC_GUILD_TRANSFER_ACK = 2043;
		EncodeDelegate tempA2043 = new EncodeDelegate(EncodeGC_GUILD_TRANSFER_ACK);
		DecodeDelegate tempB2043 = new DecodeDelegate(DecodeGC_GUILD_TRANSFER_ACK);
		EncodeMethod.Add(2043, tempA2043);
		DecodeMethod.Add(2043, tempB2043);

		//[req_cs2044]CS_BUY_POINTS_REQ = 2044;
		EncodeDelegate tempA2044 = new EncodeDelegate(EncodeCG_BUY_POINTS_REQ);
		DecodeDelegate tempB2044 = new DecodeDelegate(DecodeCG_BUY_POINTS_REQ);
		EncodeMethod.Add(2044, tempA2044);
		DecodeMethod.Add(2044, tempB2044);

		//[req_sc2045]SC_BUY_POINTS_ACK = 2045;
		EncodeDelegate tempA2045 = new EncodeDelegate(EncodeGC_BUY_POINTS_ACK);
		// Binds 2045 to the GC_BUY_POINTS_ACK pair. 2046 through 2049 are not added.
		DecodeDelegate tempB2045 = new DecodeDelegate(DecodeGC_BUY_POINTS_ACK);
		EncodeMethod.Add(2045, tempA2045);
		DecodeMethod.Add(2045, tempB2045);

		//[req_sc2050]CS_WORLD_BOSS_STATE_REQ = 2050;
		EncodeDelegate tempA2050 = new EncodeDelegate(EncodeCG_WORLD_BOSS_STATE_REQ);
		// The 2050 to 2059 run alternates CG on even numbers and GC on odd numbers, the same
		// layout as the 1940s.
		DecodeDelegate tempB2050 = new DecodeDelegate(DecodeCG_WORLD_BOSS_STATE_REQ);
		EncodeMethod.Add(2050, tempA2050);
		DecodeMethod.Add(2050, tempB2050);

		//[req_sc2051]SC_WORLD_BOSS_STATE_ACK = 2051;
		EncodeDelegate tempA2051 = new EncodeDelegate(EncodeGC_WORLD_BOSS_STATE_ACK);
		DecodeDelegate tempB2051 = new DecodeDelegate(DecodeGC_WORLD_BOSS_STATE_ACK);
		EncodeMethod.Add(2051, tempA2051);
		DecodeMethod.Add(2051, tempB2051);

		//[req_sc2052]CS_WORLD_BOSS_FIGHT_REQ = 2052;
		EncodeDelegate tempA2052 = new EncodeDelegate(EncodeCG_WORLD_BOSS_FIGHT_REQ);
		DecodeDelegate tempB2052 = new DecodeDelegate(DecodeCG_WORLD_BOSS_FIGHT_REQ);
		EncodeMethod.Add(2052, tempA2052);
		DecodeMethod.Add(2052, tempB2052);

		//[req_sc2053]SC_WORLD_BOSS_FIGHT_ACK = 2053;
		EncodeDelegate tempA2053 = new EncodeDelegate(EncodeGC_WORLD_BOSS_FIGHT_ACK);
		DecodeDelegate tempB2053 = new DecodeDelegate(DecodeGC_WORLD_BOSS_FIGHT_ACK);
		EncodeMethod.Add(2053, tempA2053);
		DecodeMethod.Add(2053, tempB2053);

		//[req_sc2054]CS_WORLD_BOSS_LOG_REQ = 2054;
		EncodeDelegate tempA2054 = new EncodeDelegate(EncodeCG_WORLD_BOSS_LOG_REQ);
		DecodeDelegate tempB2054 = new DecodeDelegate(DecodeCG_WORLD_BOSS_LOG_REQ);
		EncodeMethod.Add(2054, tempA2054);
		DecodeMethod.Add(2054, tempB2054);

		//[req_sc2055]SC_WORLD_BOSS_LOG_ACK = 2055;
		EncodeDelegate tempA2055 = new EncodeDelegate(EncodeGC_WORLD_BOSS_LOG_ACK);
		DecodeDelegate tempB2055 = new DecodeDelegate(DecodeGC_WORLD_BOSS_LOG_ACK);
		EncodeMethod.Add(2055, tempA2055);
		DecodeMethod.Add(2055, tempB2055);

		//[req_sc2056]CS_WORLD_BOSS_RANK_REQ = 2056;
		EncodeDelegate tempA2056 = new EncodeDelegate(EncodeCG_WORLD_BOSS_RANK_REQ);
		DecodeDelegate tempB2056 = new DecodeDelegate(DecodeCG_WORLD_BOSS_RANK_REQ);
		EncodeMethod.Add(2056, tempA2056);
		DecodeMethod.Add(2056, tempB2056);

		//[req_sc2057]SC_WORLD_BOSS_RANK_ACK = 2057;
		EncodeDelegate tempA2057 = new EncodeDelegate(EncodeGC_WORLD_BOSS_RANK_ACK);
		DecodeDelegate tempB2057 = new DecodeDelegate(DecodeGC_WORLD_BOSS_RANK_ACK);
		EncodeMethod.Add(2057, tempA2057);
		DecodeMethod.Add(2057, tempB2057);

		//[req_sc2058]CS_WORLD_BOSS_RANK2_REQ = 2058;
		EncodeDelegate tempA2058 = new EncodeDelegate(EncodeCG_WORLD_BOSS_RANK2_REQ);
		DecodeDelegate tempB2058 = new DecodeDelegate(DecodeCG_WORLD_BOSS_RANK2_REQ);
		EncodeMethod.Add(2058, tempA2058);
		DecodeMethod.Add(2058, tempB2058);

		//[req_sc2059]SC_WORLD_BOSS_RANK2_ACK = 2059;
		EncodeDelegate tempA2059 = new EncodeDelegate(EncodeGC_WORLD_BOSS_RANK2_ACK);
		// Binds 2059 to the GC_WORLD_BOSS_RANK2_ACK pair. The next block, 2060, starts a new run
		// with no gap.
		DecodeDelegate tempB2059 = new DecodeDelegate(DecodeGC_WORLD_BOSS_RANK2_ACK);
		EncodeMethod.Add(2059, tempA2059);
		DecodeMethod.Add(2059, tempB2059);

		//[req_sc2060]CS_GUMBLING_ROLL_REQ = 2060;
		EncodeDelegate tempA2060 = new EncodeDelegate(EncodeCG_GUMBLING_ROLL_REQ);
		DecodeDelegate tempB2060 = new DecodeDelegate(DecodeCG_GUMBLING_ROLL_REQ);
		EncodeMethod.Add(2060, tempA2060);
		DecodeMethod.Add(2060, tempB2060);

		//[req_sc2061]SC_GUMBLING_ROLL_ACK = 2061;
		EncodeDelegate tempA2061 = new EncodeDelegate(EncodeGC_GUMBLING_ROLL_ACK);
		DecodeDelegate tempB2061 = new DecodeDelegate(DecodeGC_GUMBLING_ROLL_ACK);
		EncodeMethod.Add(2061, tempA2061);
		DecodeMethod.Add(2061, tempB2061);

		//[req_sc2062]CS_GUMBLING_FIGHT_REQ = 2062;
		EncodeDelegate tempA2062 = new EncodeDelegate(EncodeCG_GUMBLING_FIGHT_REQ);
		DecodeDelegate tempB2062 = new DecodeDelegate(DecodeCG_GUMBLING_FIGHT_REQ);
		EncodeMethod.Add(2062, tempA2062);
		DecodeMethod.Add(2062, tempB2062);

		//[req_sc2063]SC_GUMBLING_FIGHT_ACK = 2063;
		EncodeDelegate tempA2063 = new EncodeDelegate(EncodeGC_GUMBLING_FIGHT_ACK);
		DecodeDelegate tempB2063 = new DecodeDelegate(DecodeGC_GUMBLING_FIGHT_ACK);
		EncodeMethod.Add(2063, tempA2063);
		DecodeMethod.Add(2063, tempB2063);

		//[req_sc2064]CS_GUMBLING_GET_ITEM_REQ = 2064;
		EncodeDelegate tempA2064 = new EncodeDelegate(EncodeCG_GUMBLING_GET_ITEM_REQ);
		DecodeDelegate tempB2064 = new DecodeDelegate(DecodeCG_GUMBLING_GET_ITEM_REQ);
		EncodeMethod.Add(2064, tempA2064);
		DecodeMethod.Add(2064, tempB2064);

		//[req_sc2065]SC_GUMBLING_GET_ITEM_ACK = 2065;
		EncodeDelegate tempA2065 = new EncodeDelegate(EncodeGC_GUMBLING_GET_ITEM_ACK);
		DecodeDelegate tempB2065 = new DecodeDelegate(DecodeGC_GUMBLING_GET_ITEM_ACK);
		EncodeMethod.Add(2065, tempA2065);
		DecodeMethod.Add(2065, tempB2065);

		//[req_sc2066]CS_GUMBLING_STATE_REQ = 2066;
		EncodeDelegate tempA2066 = new EncodeDelegate(EncodeCG_GUMBLING_STATE_REQ);
		DecodeDelegate tempB2066 = new DecodeDelegate(DecodeCG_GUMBLING_STATE_REQ);
		EncodeMethod.Add(2066, tempA2066);
		DecodeMethod.Add(2066, tempB2066);

		//[req_sc2067]SC_GUMBLING_STATE_ACK = 2067;
		EncodeDelegate tempA2067 = new EncodeDelegate(EncodeGC_GUMBLING_STATE_ACK);
		DecodeDelegate tempB2067 = new DecodeDelegate(DecodeGC_GUMBLING_STATE_ACK);
		EncodeMethod.Add(2067, tempA2067);
		DecodeMethod.Add(2067, tempB2067);

		//[req_sc2068]CS_GUMBLING_CLEAR_CD_REQ = 2068;
		EncodeDelegate tempA2068 = new EncodeDelegate(EncodeCG_GUMBLING_CLEAR_CD_REQ);
		DecodeDelegate tempB2068 = new DecodeDelegate(DecodeCG_GUMBLING_CLEAR_CD_REQ);
		EncodeMethod.Add(2068, tempA2068);
		DecodeMethod.Add(2068, tempB2068);

		//[req_sc2069]SC_GUMBLING_CLEAR_CD_ACK = 2069;
		EncodeDelegate tempA2069 = new EncodeDelegate(EncodeGC_GUMBLING_CLEAR_CD_ACK);
		DecodeDelegate tempB2069 = new DecodeDelegate(DecodeGC_GUMBLING_CLEAR_CD_ACK);
		EncodeMethod.Add(2069, tempA2069);
		DecodeMethod.Add(2069, tempB2069);

		//[req_sc2070]CS_GUMBLING_ADVANCED_ROLL_REQ = 2070;
		EncodeDelegate tempA2070 = new EncodeDelegate(EncodeCG_GUMBLING_ADVANCED_ROLL_REQ);
		// Binds 2070 to the CG_GUMBLING_ADVANCED_ROLL_REQ pair. The 2070s repeat the 2060s layout
		// as separate keys, so changing one run has no effect on the other.
		DecodeDelegate tempB2070 = new DecodeDelegate(DecodeCG_GUMBLING_ADVANCED_ROLL_REQ);
		EncodeMethod.Add(2070, tempA2070);
		DecodeMethod.Add(2070, tempB2070);

		//[req_sc2071]SC_GUMBLING_ADVANCED_ROLL_ACK = 2071;
		EncodeDelegate tempA2071 = new EncodeDelegate(EncodeGC_GUMBLING_ADVANCED_ROLL_ACK);
		DecodeDelegate tempB2071 = new DecodeDelegate(DecodeGC_GUMBLING_ADVANCED_ROLL_ACK);
		EncodeMethod.Add(2071, tempA2071);
		DecodeMethod.Add(2071, tempB2071);

		//[req_sc2072]CS_GUMBLING_ADVANCED_GET_ITEM_REQ = 2072;
		EncodeDelegate tempA2072 = new EncodeDelegate(EncodeCG_GUMBLING_ADVANCED_GET_ITEM_REQ);
		DecodeDelegate tempB2072 = new DecodeDelegate(DecodeCG_GUMBLING_ADVANCED_GET_ITEM_REQ);
		EncodeMethod.Add(2072, tempA2072);
		DecodeMethod.Add(2072, tempB2072);

		//[req_sc2073]SC_GUMBLING_ADVANCED_GET_ITEM_ACK = 2073;
		EncodeDelegate tempA2073 = new EncodeDelegate(EncodeGC_GUMBLING_ADVANCED_GET_ITEM_ACK);
		DecodeDelegate tempB2073 = new DecodeDelegate(DecodeGC_GUMBLING_ADVANCED_GET_ITEM_ACK);
		EncodeMethod.Add(2073, tempA2073);
		DecodeMethod.Add(2073, tempB2073);

		//[req_sc2074]CS_GUMBLING_ADVANCED_STATE_REQ = 2074;
		EncodeDelegate tempA2074 = new EncodeDelegate(EncodeCG_GUMBLING_ADVANCED_STATE_REQ);
		DecodeDelegate tempB2074 = new DecodeDelegate(DecodeCG_GUMBLING_ADVANCED_STATE_REQ);
		EncodeMethod.Add(2074, tempA2074);
		DecodeMethod.Add(2074, tempB2074);

		//[req_sc2075]SC_GUMBLING_ADVANCED_STATE_ACK = 2075;
		EncodeDelegate tempA2075 = new EncodeDelegate(EncodeGC_GUMBLING_ADVANCED_STATE_ACK);
		DecodeDelegate tempB2075 = new DecodeDelegate(DecodeGC_GUMBLING_ADVANCED_STATE_ACK);
		EncodeMethod.Add(2075, tempA2075);
		DecodeMethod.Add(2075, tempB2075);

		//[req_sc2076]CS_GUMBLING_ADVANCED_CLEAR_CD_REQ = 2076;
		EncodeDelegate tempA2076 = new EncodeDelegate(EncodeCG_GUMBLING_ADVANCED_CLEAR_CD_REQ);
		DecodeDelegate tempB2076 = new DecodeDelegate(DecodeCG_GUMBLING_ADVANCED_CLEAR_CD_REQ);
		EncodeMethod.Add(2076, tempA2076);
		DecodeMethod.Add(2076, tempB2076);

		//[req_sc2077]SC_GUMBLING_ADVANCED_CLEAR_CD_ACK = 2077;
		EncodeDelegate tempA2077 = new EncodeDelegate(EncodeGC_GUMBLING_ADVANCED_CLEAR_CD_ACK);
		// Binds 2077 to the GC_GUMBLING_ADVANCED_CLEAR_CD_ACK pair. 2078 and 2079 are skipped.
		DecodeDelegate tempB2077 = new DecodeDelegate(DecodeGC_GUMBLING_ADVANCED_CLEAR_CD_ACK);
		EncodeMethod.Add(2077, tempA2077);
		DecodeMethod.Add(2077, tempB2077);

		//[req_sc2080]CS_ACTIVITY_PLAYER_REGISTER_REQ = 2080;
		EncodeDelegate tempA2080 = new EncodeDelegate(EncodeCG_ACTIVITY_PLAYER_REGISTER_REQ);
		DecodeDelegate tempB2080 = new DecodeDelegate(DecodeCG_ACTIVITY_PLAYER_REGISTER_REQ);
		EncodeMethod.Add(2080, tempA2080);
		DecodeMethod.Add(2080, tempB2080);

		//[req_sc2081]SC_ACTIVITY_PLAYER_REGISTER_ACK = 2081;
		EncodeDelegate tempA2081 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_REGISTER_ACK);
		DecodeDelegate tempB2081 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_REGISTER_ACK);
		EncodeMethod.Add(2081, tempA2081);
		DecodeMethod.Add(2081, tempB2081);

		//[req_cs2082]CS_ACTIVITY_PLAYER_UNREGISTER_REQ = 2082;
		EncodeDelegate tempA2082 = new EncodeDelegate(EncodeCG_ACTIVITY_PLAYER_UNREGISTER_REQ);
		DecodeDelegate tempB2082 = new DecodeDelegate(DecodeCG_ACTIVITY_PLAYER_UNREGISTER_REQ);
		EncodeMethod.Add(2082, tempA2082);
		DecodeMethod.Add(2082, tempB2082);

		//[req_sc2083]SC_ACTIVITY_PLAYER_UNREGISTER_ACK = 2083;
		EncodeDelegate tempA2083 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_UNREGISTER_ACK);
		DecodeDelegate tempB2083 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_UNREGISTER_ACK);
		EncodeMethod.Add(2083, tempA2083);
		DecodeMethod.Add(2083, tempB2083);

		//[req_cs2084]CS_ACTIVITY_PLAYER_ENTER_REQ = 2084;
		EncodeDelegate tempA2084 = new EncodeDelegate(EncodeCG_ACTIVITY_PLAYER_ENTER_REQ);
		DecodeDelegate tempB2084 = new DecodeDelegate(DecodeCG_ACTIVITY_PLAYER_ENTER_REQ);
		EncodeMethod.Add(2084, tempA2084);
		DecodeMethod.Add(2084, tempB2084);

		//[req_sc2085]SC_ACTIVITY_PLAYER_ENTER_ACK = 2085;
		EncodeDelegate tempA2085 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_ENTER_ACK);
		DecodeDelegate tempB2085 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_ENTER_ACK);
		EncodeMethod.Add(2085, tempA2085);
		DecodeMethod.Add(2085, tempB2085);

		//[req_cs2086]CS_ACTIVITY_PLAYER_LEAVE_REQ = 2086;
		EncodeDelegate tempA2086 = new EncodeDelegate(EncodeCG_ACTIVITY_PLAYER_LEAVE_REQ);
		DecodeDelegate tempB2086 = new DecodeDelegate(DecodeCG_ACTIVITY_PLAYER_LEAVE_REQ);
		EncodeMethod.Add(2086, tempA2086);
		DecodeMethod.Add(2086, tempB2086);

		//[req_sc2087]SC_ACTIVITY_PLAYER_LEAVE_ACK = 2087;
		EncodeDelegate tempA2087 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_LEAVE_ACK);
		DecodeDelegate tempB2087 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_LEAVE_ACK);
		EncodeMethod.Add(2087, tempA2087);
		DecodeMethod.Add(2087, tempB2087);

		//[req_sc2088]CS_ACTIVITY_PLAYER_ACTION_REQ = 2088;
		EncodeDelegate tempA2088 = new EncodeDelegate(EncodeCG_ACTIVITY_PLAYER_ACTION_REQ);
		// Binds 2088 to the CG_ACTIVITY_PLAYER_ACTION_REQ pair. The keys 2089, 2090 and 2091 that
		// follow all bind GC pairs.
		DecodeDelegate tempB2088 = new DecodeDelegate(DecodeCG_ACTIVITY_PLAYER_ACTION_REQ);
		EncodeMethod.Add(2088, tempA2088);
		DecodeMethod.Add(2088, tempB2088);

		//[req_sc2089]SC_ACTIVITY_PLAYER_ATTACK_ACK = 2089;
		EncodeDelegate tempA2089 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_ATTACK_ACK);
		DecodeDelegate tempB2089 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_ATTACK_ACK);
		EncodeMethod.Add(2089, tempA2089);
		DecodeMethod.Add(2089, tempB2089);

		//[req_sc2090]SC_ACTIVITY_TARGET_ATTACK_NTF = 2090;
		EncodeDelegate tempA2090 = new EncodeDelegate(EncodeGC_ACTIVITY_TARGET_ATTACK_NTF);
		DecodeDelegate tempB2090 = new DecodeDelegate(DecodeGC_ACTIVITY_TARGET_ATTACK_NTF);
		EncodeMethod.Add(2090, tempA2090);
		DecodeMethod.Add(2090, tempB2090);

		//[req_sc2091]SC_ACTIVITY_PLAYER_BLESSING_ACK = 2091;
		EncodeDelegate tempA2091 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_BLESSING_ACK);
		DecodeDelegate tempB2091 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_BLESSING_ACK);
		EncodeMethod.Add(2091, tempA2091);
		DecodeMethod.Add(2091, tempB2091);


		//[rsp_sc2092]SC_ACTIVITY_STREAM_NTF = 2092;
		EncodeDelegate tempA2092 = new EncodeDelegate(EncodeGC_ACTIVITY_STREAM_NTF);
		// Binds 2092 to the GC_ACTIVITY_STREAM_NTF pair. The extra blank line above has no effect
		// on registration.
		DecodeDelegate tempB2092 = new DecodeDelegate(DecodeGC_ACTIVITY_STREAM_NTF);
		EncodeMethod.Add(2092, tempA2092);
		DecodeMethod.Add(2092, tempB2092);

		//[req_cs2093]CS_ACTIVITY_STATE_REQ = 2093;
		EncodeDelegate tempA2093 = new EncodeDelegate(EncodeCG_ACTIVITY_STATE_REQ);
		DecodeDelegate tempB2093 = new DecodeDelegate(DecodeCG_ACTIVITY_STATE_REQ);
		EncodeMethod.Add(2093, tempA2093);
		DecodeMethod.Add(2093, tempB2093);

		//[rsp_sc2094]SC_ACTIVITY_STATE_ACK = 2094;
		EncodeDelegate tempA2094 = new EncodeDelegate(EncodeGC_ACTIVITY_STATE_ACK);
		// Binds 2094 to the GC_ACTIVITY_STATE_ACK pair. The next block is 2100, so 2095 through
		// 2099 return null.
		DecodeDelegate tempB2094 = new DecodeDelegate(DecodeGC_ACTIVITY_STATE_ACK);
		EncodeMethod.Add(2094, tempA2094);
		DecodeMethod.Add(2094, tempB2094);

		//[req_sc2100]SC_ACTIVITY_START_NTF = 2100;
		EncodeDelegate tempA2100 = new EncodeDelegate(EncodeGC_ACTIVITY_START_NTF);
		DecodeDelegate tempB2100 = new DecodeDelegate(DecodeGC_ACTIVITY_START_NTF);
		EncodeMethod.Add(2100, tempA2100);
		DecodeMethod.Add(2100, tempB2100);

		//[req_sc2101]SC_ACTIVITY_END_NTF = 2101;
		EncodeDelegate tempA2101 = new EncodeDelegate(EncodeGC_ACTIVITY_END_NTF);
		// Binds 2101 to the GC_ACTIVITY_END_NTF pair. It follows 2100 directly.
		DecodeDelegate tempB2101 = new DecodeDelegate(DecodeGC_ACTIVITY_END_NTF);
		EncodeMethod.Add(2101, tempA2101);
		DecodeMethod.Add(2101, tempB2101);

		//[req_cs2102]CS_ACTIVITY_RANK_REQ = 2102;
		EncodeDelegate tempA2102 = new EncodeDelegate(EncodeCG_ACTIVITY_RANK_REQ);
		DecodeDelegate tempB2102 = new DecodeDelegate(DecodeCG_ACTIVITY_RANK_REQ);
		EncodeMethod.Add(2102, tempA2102);
		DecodeMethod.Add(2102, tempB2102);

		//[rsp_sc2103]SC_ACTIVITY_GUILD_RANK_ACK = 2103;
		EncodeDelegate tempA2103 = new EncodeDelegate(EncodeGC_ACTIVITY_GUILD_RANK_ACK);
		DecodeDelegate tempB2103 = new DecodeDelegate(DecodeGC_ACTIVITY_GUILD_RANK_ACK);
		EncodeMethod.Add(2103, tempA2103);
		DecodeMethod.Add(2103, tempB2103);

		//[rsp_sc2104]SC_ACTIVITY_PLAYER_RANK_ACK = 2104;
		EncodeDelegate tempA2104 = new EncodeDelegate(EncodeGC_ACTIVITY_PLAYER_RANK_ACK);
		// Binds 2104 to the GC_ACTIVITY_PLAYER_RANK_ACK pair. 2103 and 2104 both follow the single
		// CG entry at 2102.
		DecodeDelegate tempB2104 = new DecodeDelegate(DecodeGC_ACTIVITY_PLAYER_RANK_ACK);
		EncodeMethod.Add(2104, tempA2104);
		DecodeMethod.Add(2104, tempB2104);

		//[req_sc2105]SC_ACTIVITY_ERROR_ACK = 2105;
		EncodeDelegate tempA2105 = new EncodeDelegate(EncodeGC_ACTIVITY_ERROR_ACK);
		DecodeDelegate tempB2105 = new DecodeDelegate(DecodeGC_ACTIVITY_ERROR_ACK);
		EncodeMethod.Add(2105, tempA2105);
		DecodeMethod.Add(2105, tempB2105);

		//[req_cs2106]CS_ACTIVITY_LOG_REQ = 2106;
		EncodeDelegate tempA2106 = new EncodeDelegate(EncodeCG_ACTIVITY_LOG_REQ);
		DecodeDelegate tempB2106 = new DecodeDelegate(DecodeCG_ACTIVITY_LOG_REQ);
		EncodeMethod.Add(2106, tempA2106);
		DecodeMethod.Add(2106, tempB2106);

		//[rsp_sc2107]CS_GUILD_WAR_LOG_ACK = 2107;
		EncodeDelegate tempA2107 = new EncodeDelegate(EncodeGC_GUILD_WAR_LOG_ACK);
		// Binds 2107 to the GC_GUILD_WAR_LOG_ACK pair even though the tag uses a CS prefix. After
		// this, 2108 through 2149 are unregistered.
		DecodeDelegate tempB2107 = new DecodeDelegate(DecodeGC_GUILD_WAR_LOG_ACK);
		EncodeMethod.Add(2107, tempA2107);
		DecodeMethod.Add(2107, tempB2107);

		//[req_cs2150]CS_PLAYER_AWARD_REQ = 2150;
		EncodeDelegate tempA2150 = new EncodeDelegate(EncodeCG_PLAYER_AWARD_REQ);
		// Binds 2150 to the CG_PLAYER_AWARD_REQ pair.
		DecodeDelegate tempB2150 = new DecodeDelegate(DecodeCG_PLAYER_AWARD_REQ);
		EncodeMethod.Add(2150, tempA2150);
		DecodeMethod.Add(2150, tempB2150);

		//[req_sc2151]SC_PLAYER_AWARD_ACK = 2151;
		EncodeDelegate tempA2151 = new EncodeDelegate(EncodeGC_PLAYER_AWARD_ACK);
		DecodeDelegate tempB2151 = new DecodeDelegate(DecodeGC_PLAYER_AWARD_ACK);
		EncodeMethod.Add(2151, tempA2151);
		// 2151 is the largest key added in this constructor, so any number above it returns null
		// from both tables. Once this line runs, both tables hold the same set of keys, because
		// every block added its number to each of them.
		DecodeMethod.Add(2151, tempB2151);
    }
}
