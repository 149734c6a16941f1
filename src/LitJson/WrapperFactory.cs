/*
 * Declares a parameterless delegate that creates a new IJsonWrapper.
 */
namespace LitJson
{
    public delegate IJsonWrapper WrapperFactory();
}
