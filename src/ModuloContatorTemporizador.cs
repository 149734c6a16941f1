public class ModuloContatorTemporizador : ModuloBase
{
}
