/*
 * Holds a name; TestClass2.testHelper returns one, and the tests compare instances by reference.
 */
namespace HelloWorld2
{
    class Helper
    {
        public string name;
    }
}
