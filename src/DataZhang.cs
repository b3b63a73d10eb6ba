/*
 * Chapter record whose ToJson builds one flat JSON object in which every field is a string value.
 * Each array goes through its own private helper into joinWithUnderline and becomes a single
 * underscore-joined string.
 */
using UnityEngine;

public class DataZhang   {
	public int id;
	public string name;
	public string[] collectItemID;
	public string[] collectAwardType;
	public string[] collectAwardNum;
	public int boxOpenNeedStar1;
	public int boxOpenNeedStar2;
	public int boxOpenNeedStar3;
	public string[] boxAwardType1;
	public string[] boxAwardType2;
	public string[] boxAwardType3;
	public string[] boxAwardNum1;
	public string[] boxAwardNum2;
	public string[] boxAwardNum3;

	// 用下划线连接数组元素
	private static string joinWithUnderline(string[] values) {
		string str = string.Empty;
		for (int i = 0; i < values.Length; i++) {
			str += values[i] + "_";
		}
		return str.Length == 0 ? str : str.Substring(0, str.Length - 1);
	}

	private string collectItemIDToJson() {
		return joinWithUnderline(collectItemID);
	}
	private string collectAwardTypeToJson() {
		return joinWithUnderline(collectAwardType);
	}
	private string collectAwardNumToJson() {
		return joinWithUnderline(collectAwardNum);
	}
	private string boxAwardType1ToJson() {
		return joinWithUnderline(boxAwardType1);
	}
	private string boxAwardType2ToJson() {
		return joinWithUnderline(boxAwardType2);
	}
	private string boxAwardType3ToJson() {
		return joinWithUnderline(boxAwardType3);
	}
	private string boxAwardNum1ToJson() {
		return joinWithUnderline(boxAwardNum1);
	}
	private string boxAwardNum2ToJson() {
		return joinWithUnderline(boxAwardNum2);
	}
	private string boxAwardNum3ToJson() {
		return joinWithUnderline(boxAwardNum3);
	}

	public string ToJson() {
		// Numbers are quoted as well, so a star count comes out as "3" rather than 3. The outer
		// braces are added after Format because literal braces inside a format string would need
		// doubling.
		string body = string.Format("\"id\":\"{0}\",\"name\":\"{1}\",\"collectItemID\":\"{2}\",\"collectAwardType\":\"{3}\",\"collectAwardNum\":\"{4}\",\"boxOpenNeedStar1\":\"{5}\",\"boxOpenNeedStar2\":\"{6}\",\"boxOpenNeedStar3\":\"{7}\",\"boxAwardType1\":\"{8}\",\"boxAwardType2\":\"{9}\",\"boxAwardType3\":\"{10}\",\"boxAwardNum1\":\"{11}\",\"boxAwardNum2\":\"{12}\",\"boxAwardNum3\":\"{13}\"",
			id, name, collectItemIDToJson(), collectAwardTypeToJson(), collectAwardNumToJson(),
			boxOpenNeedStar1, boxOpenNeedStar2, boxOpenNeedStar3,
			boxAwardType1ToJson(), boxAwardType2ToJson(), boxAwardType3ToJson(),
			boxAwardNum1ToJson(), boxAwardNum2ToJson(), boxAwardNum3ToJson());
		return "{" + body + "}";
	}
}
