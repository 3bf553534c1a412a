/*
 * Holds a fixed tax breakdown for one invoice as flat properties rather than a collection. Each
 * numeric suffix (0, 1, 8, 10, 18, 20) owns the same five nullable values: Kdv, Matrah, KdvTutari,
 * TevkifatTutari and TahakkukEdenKdv. Only these six suffixes have slots, so a value outside them
 * has nowhere to go unless new properties are added.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class FaturaKdv
{
    /// <summary>
    /// Under YKDataSet.ChangeNames an underscore breaks the lowercase-then-uppercase check, so only
    /// inner words split: Kdv_0_TahakkukEdenKdv becomes Kdv_0_Tahakkuk Eden Kdv, while Kdv_0_Matrah
    /// is unchanged.
    /// </summary>
    public decimal? Kdv_0_Kdv { get; set; }
    public decimal? Kdv_0_Matrah { get; set; }
    public decimal? Kdv_0_KdvTutari { get; set; }
    public decimal? Kdv_0_TevkifatTutari { get; set; }
    public decimal? Kdv_0_TahakkukEdenKdv { get; set; }
    public decimal? Kdv_1_Kdv { get; set; }
    public decimal? Kdv_1_Matrah { get; set; }
    public decimal? Kdv_1_KdvTutari { get; set; }
    public decimal? Kdv_1_TevkifatTutari { get; set; }
    public decimal? Kdv_1_TahakkukEdenKdv { get; set; }
    public decimal? Kdv_8_Kdv { get; set; }
    public decimal? Kdv_8_Matrah { get; set; }
    public decimal? Kdv_8_KdvTutari { get; set; }
    public decimal? Kdv_8_TevkifatTutari { get; set; }
    public decimal? Kdv_8_TahakkukEdenKdv { get; set; }
    public decimal? Kdv_10_Kdv { get; set; }
    public decimal? Kdv_10_Matrah { get; set; }
    public decimal? Kdv_10_KdvTutari { get; set; }
    public decimal? Kdv_10_TevkifatTutari { get; set; }
    public decimal? Kdv_10_TahakkukEdenKdv { get; set; }
    public decimal? Kdv_18_Kdv { get; set; }
    public decimal? Kdv_18_Matrah { get; set; }
    public decimal? Kdv_18_KdvTutari { get; set; }
    public decimal? Kdv_18_TevkifatTutari { get; set; }
    public decimal? Kdv_18_TahakkukEdenKdv { get; set; }
    public decimal? Kdv_20_Kdv { get; set; }
    public decimal? Kdv_20_Matrah { get; set; }
    public decimal? Kdv_20_KdvTutari { get; set; }
    public decimal? Kdv_20_TevkifatTutari { get; set; }
    public decimal? Kdv_20_TahakkukEdenKdv { get; set; }
}
