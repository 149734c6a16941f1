public class ModuloTemporizadorOffDelay : ModuloBase
{
}
