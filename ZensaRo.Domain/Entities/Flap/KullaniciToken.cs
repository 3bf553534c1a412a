/*
 * Keeps an access and refresh token pair for a user, with the refresh expiry and the creation
 * time. Delete records a deletion time instead of removing the row.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZensaRo.Domain.Entities.Flap
{
    [Table("KullaniciToken")]
    public class KullaniciToken
    {
        [Key]
        public int Id { get; set; }
        public int KullaniciId { get; set; }
        public string? AccessToken { get; set; }
        public string? RefreshToken { get; set; }
        public DateTime RefreshTokenExpiresAt { get; set; }
        public DateTime? DeletedAt { get; set; }
        public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Private, so callers outside the class must supply the user and the tokens through the
        /// public constructor.
        /// </summary>
        private KullaniciToken() { }

        public KullaniciToken(int kullaniciId,
                              string? accessToken, string? refreshToken,
                              DateTime refreshTokenExpiresAt)
        {
            KullaniciId = kullaniciId;
            AccessToken = accessToken;
            RefreshToken = refreshToken;
            RefreshTokenExpiresAt = refreshTokenExpiresAt;
        }

        /// <summary>
        /// Only stamps DeletedAt with the current UTC time; the tokens stay as they are, and a
        /// second call moves the stamp forward.
        /// </summary>
        public void Delete()
        {
            DeletedAt = DateTime.UtcNow;
        }
    }
}
