namespace Activities
{
    public class NoteStore
    {
    }
}
