/*
 * Parameterless factory delegate that returns an IJsonWrapper each time it is invoked.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory ();
}
