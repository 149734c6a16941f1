public class ModuloReleTermico : ModuloBase
{
}
