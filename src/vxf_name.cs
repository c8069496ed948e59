/// <summary>
/// Six names valued 0 to 5 in order, from explode to Lighning_smok.
/// </summary>
public enum vxf_name
{
    explode,
    light_circel,
    heal_circel,
    fire_circel,
    build_explode,
    Lighning_smok
}
