public class ModuloAutoTransformador : ModuloBase
{
}
