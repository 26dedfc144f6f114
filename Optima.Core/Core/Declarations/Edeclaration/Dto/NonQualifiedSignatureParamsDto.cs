/*
 * Holds the personal details and amount for a non-qualified signature. Every value is set once by
 * the constructor and exposed through get-only properties, so it cannot change afterwards.
 */
using System;

namespace Optima.Core.Declarations.Edeclaration.Dto;

public class NonQualifiedSignatureParamsDto
{
	public string FirstName { get; }
	public string LastName { get; }
	public DateTime DateOfBirth { get; }
	public string Tin { get; }
	public string Nin { get; }
	public decimal Amount { get; }

	public NonQualifiedSignatureParamsDto(
		string firstName,
		string lastName,
		DateTime dateOfBirth,
		string tin,
		string nin,
		decimal amount
	)
	{
		FirstName = firstName;
		LastName = lastName;
		DateOfBirth = dateOfBirth;
		Tin = tin;
		Nin = nin;
		Amount = amount;
	}
}
