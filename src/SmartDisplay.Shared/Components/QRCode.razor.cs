/*
 * Renders qrCodeContent as a QR code. Each time parameters are set, the text is encoded at
 * error-correction level Q and drawn as SVG. The SVG is then URL-escaped into a data URI in
 * QRCodeImgData for the markup to show. If any step throws, the image data is emptied.
 */
using Microsoft.AspNetCore.Components;
using QRCoder;
using System;
using System.Threading.Tasks;

namespace SmartDisplay.Shared.Components;

public partial class QRCode : ComponentBase
{
	[Parameter]
	public string? qrCodeContent { get; set; } = "aaaa";


	private string Base64QrCode { get; set; } = string.Empty;
	private string QRCodeImgData { get; set; } = string.Empty;

	protected override async Task OnParametersSetAsync()
	{
		await GenerateQRCode();
	}

	private async Task GenerateQRCode()
	{
		try
		{
			if (qrCodeContent == null)
				return;

			using (var qrGenerator = new QRCodeGenerator())
			{
				using (var qrCodeData = qrGenerator.CreateQrCode(qrCodeContent, QRCodeGenerator.ECCLevel.Q))
				{
					using (var qrCode = new SvgQRCode(qrCodeData))
					{
						// 20 is the pixels-per-module size passed to the QRCoder SVG renderer.
						var qrVectorGraphic = qrCode.GetGraphic(20);
						// The SVG text is percent-escaped so it can sit directly in an image
						// source as a data URI.
						this.QRCodeImgData = "data:image/svg+xml;charset=UTF-8," + Uri.EscapeDataString(qrVectorGraphic ?? string.Empty);
					}
				}
			}

			await Task.Delay(0);
		}
		catch (Exception)
		{
			//starý QR kód (napr. predchádzajúca platba) sa nesmie ďalej zobrazovať
			this.QRCodeImgData = string.Empty;
		}
	}
}
