/*
 * Helper subclass adding an int field, used to check that mocked returns keep their runtime type.
 */
namespace HelloWorld2
{
    class ExtendedHelper : Helper
    {
        public int val;
    }
}
