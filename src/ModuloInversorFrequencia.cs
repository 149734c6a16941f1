public class ModuloInversorFrequencia : ModuloBase
{
}
