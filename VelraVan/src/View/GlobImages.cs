using System;
using System.Windows.Media.Imaging;

namespace VelraVan.View
{
    /// <summary>
    /// The program's shared images (tick, cross and document graphics), loaded once from its
    /// resources and frozen so that any thread may use them.
    /// </summary>
    public static class GlobImages
    {
        public static BitmapImage TickBitmapImage { get; } = Load("Tick.png");
        public static BitmapImage CrossBitmapImage { get; } = Load("Cross.png");
        public static BitmapImage IdCardGraphic { get; } = Load("IdCard.png");
        public static BitmapImage PassportGraphic { get; } = Load("Passport.png");
        public static BitmapImage AAMVAGraphic { get; } = Load("AAMVA.png");
        public static BitmapImage AAMVAGraphic2 { get; } = Load("AAMVA2.png");
        public static BitmapImage BankCardGraphic { get; } = Load("BankCard.png");
        public static BitmapImage SwipeCardGraphic { get; } = Load("SwipeCard.png");

        private static BitmapImage Load(string fileName)
        {
            BitmapImage image = new BitmapImage(new Uri("pack://application:,,,/Resources/" + fileName));
            image.Freeze();
            return image;
        }
    }
}
