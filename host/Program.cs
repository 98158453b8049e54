// Does Unity's part; the start object comes with the Start issue.
public static class Program
{
    public static void Main()
    {
    }
}
