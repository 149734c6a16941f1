public class ModuloDisjuntorMonopolar : ModuloBase
{
}
