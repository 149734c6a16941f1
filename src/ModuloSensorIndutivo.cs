public class ModuloSensorIndutivo : ModuloBase
{
}
