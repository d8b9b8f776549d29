/// <summary>
/// Request carrying one id, which stays -1 unless the id constructor sets it.
/// </summary>
internal sealed class DeleteRequest3
{
    internal int id = -1;

    public DeleteRequest3()
    {
    }

    public DeleteRequest3(int id)
    {
        this.id = id;
    }

    public int GetId()
    {
        return id;
    }
}
