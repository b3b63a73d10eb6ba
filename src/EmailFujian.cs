/// <summary>
/// One mail attachment (附件): a reward type id as GameDataController.RwardWithTypeID takes it,
/// and its amount.
/// </summary>
public class EmailFujian
{
    public int Type;
    public int Num;

    public EmailFujian()
    {
    }

    public EmailFujian(int type, int num)
    {
        Type = type;
        Num = num;
    }
}
