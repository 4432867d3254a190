/*
 * Record of one moved entry or deleted folder, reversed by undo.
 */
namespace ぶちまける
{
    public class Undo
    {
        public string pass;
        public string newPass;
        public string parent;
        public bool type;
    }
}
