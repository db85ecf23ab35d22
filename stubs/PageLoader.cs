// Stand-in: the Windows mail host (MAPI) that sends a picture by e-mail does not exist here.
// This keeps the shape of the mail wrapper MainForm2.ComparersAndEntry.cs SendPictureByMail uses: SetSource takes the
// attachment path, ShowPages(subject, body) opens the mail window and returns the MAPI result
// code (0 = sent, 1 = user abort, > 1 = failure). With no mail host it always fails.
namespace App
{
    public class PageLoader
    {
        private const int MapiFailure = 2;

        public void SetSource(string path)
        {
        }

        public int ShowPages(string subject, string body)
        {
            return MapiFailure;
        }
    }
}
