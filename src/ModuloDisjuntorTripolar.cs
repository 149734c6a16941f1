public class ModuloDisjuntorTripolar : ModuloBase
{
}
