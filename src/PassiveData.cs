/// <summary>
/// One passive skill of RefPassiveDataList.
/// </summary>
public class PassiveData
{
	public string Id;
}
