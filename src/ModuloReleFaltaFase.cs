public class ModuloReleFaltaFase : ModuloBase
{
}
