/*
 * Serializable per-level VIP configuration. analyzeData parses its raw string fields into
 * non-serialized lists and bonus values, and the getters return null until analyzeData has run.
 * CompareTo orders entries by level, so sorting lists levels in ascending order.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class VipLevelMessage:IComparable
{
	public int level;					//等级
	public string name;					//名字
	public int price;					//价格
	public int time;				//持续时间
	public string Daily_Props_Str;		//礼包ID字符串
	public string Act_Attributes_Str;		//加成属性字符串
	public string Show_Attributes_Str;	//显示属性字符串
	public string IconName;		//VIP头像名
	public string vipNameSpriteName, adPriceSpriteName;//vip名称图片 广告宣传词图片
	//显示的模型ID
	public int rewardPackageModelId;

	public int dailyResurrectCount;

	[NonSerialized]
	private List<Item> _Vip_Props;     //礼包ID
	[NonSerialized]
	private List<string> _Vip_Show_Attrs;   //属性显示
	[NonSerialized]
	private string _Coin_Add;              //金币增幅
	[NonSerialized]
	private string _Score_Add;             //会友经验增幅
	[NonSerialized]
	private string _Prop_Time_Add;         //道具持续时间增幅

	/// <summary>
	/// 解析配置文件中的数据
	/// </summary>
	public void analyzeData()
	{
		// The lists are reset on each call, but the three bonus strings are not, so a bonus type
		// missing from a later string keeps its earlier value.
		InitData();

		_Vip_Props = VipHelp.changeStringToItems(Daily_Props_Str);
		_Vip_Show_Attrs = VipHelp.changeStringToStrings(Show_Attributes_Str);
		// Entries are type_value pairs: type 0 sets the coin bonus, 1 the score bonus and 2 the
		// prop-time bonus, and other types are ignored. Example: "0_10,2_5" sets coin to "10" and
		// prop time to "5".
		string[] temStringList = Act_Attributes_Str.Split(',');

		foreach (string temItemString in temStringList)
		{
			string[] temArray = temItemString.Split('_');
			int propType = int.Parse(temArray[0]);
			string str = temArray[1];
			if (propType == 0)
			{
				_Coin_Add = str;
			}
			else if (propType == 1)
			{
				_Score_Add = str;
			}
			else if (propType == 2)
			{
				_Prop_Time_Add = str;
			}
		}

	}

	//压入数据到界面上显示的消息
	public string showMessage()
	{
		// Tab-separated summary that includes the raw reward and bonus strings.
		return "VIP等级为：" + level + "级" + "\t" + "名称是：" + name + "\t" + "价格：" + price + "\t" + Daily_Props_Str + "\t" + Act_Attributes_Str;
	}

	private void InitData()
	{
		_Vip_Props = new List<Item>();
		_Vip_Show_Attrs = new List<string>();
	}

	/// <summary>
	/// 获取VIP每日奖励
	/// </summary>
	/// <returns></returns>
	public List<Item> getVipProps()
	{
		return _Vip_Props;
	}

	/// <summary>
	/// 获取VIP显示属性
	/// </summary>
	/// <returns></returns>
	public List<string> getVipShowAttrs()
	{
		return _Vip_Show_Attrs;
	}

	/// <summary>
	/// 获取金币增幅
	/// </summary>
	/// <returns></returns>
	public string getCoinAdd()
	{
		return _Coin_Add;
	}

	public string getScoreAdd()
	{
		return _Score_Add;
	}

	public string getPropTimeAdd()
	{
		return _Prop_Time_Add;
	}

	public int CompareTo(object obj)
	{
		// Any argument that is not a VipLevelMessage, null included, throws.
		if (!(obj is VipLevelMessage)) throw new ArgumentException("obj");
		return level.CompareTo(((VipLevelMessage) obj).level);
	}

}
